/*
 * Mailbox entry for a received gift. CreateGameObject instantiates the gift row, fills in the
 * sender name and message, hands its rid and itself to the row's RedeemButton and loads the
 * sender's picture by fid. The button reports back through CompleteAction, which on success
 * removes the entry from MailRequest and destroys the row.
 */
using UnityEngine;

public class RedeemMail : Mail {

	RedeemButton _button;
	
	public RedeemMail(string new_rid, string new_fid, string fn, string m,string t) : base() {
		rid = new_rid;
		fid = new_fid;
		fromName = fn;
		message = m;
		type = t;
	}

	public override void CreateGameObject(string new_name){
		gameObject = Object.Instantiate(Resources.Load("Mail/GetHeartMailObject")) as GameObject;
		gameObject.name = new_name;
		
		_nameLabel = gameObject.transform.Find("NameLabel").GetComponent<UILabel>();
		_messageLabel = gameObject.transform.Find("MessageLabel").GetComponent<UILabel>();
		buttonObject = gameObject.transform.Find("RedeemButton").gameObject;
		_button = buttonObject.GetComponent<RedeemButton>();
		
		fbImage = gameObject.transform.Find("Picture").GetComponent<FacebookImageController>();
		
		SetName();
		SetMessage();
		SetButton();
		fbImage.LoadImage(fid);
	}
	
	public override void  SetButton(){
		buttonObject.name = "RedeemButton" + rid.ToString();
		_button.SetRequestId(rid,this);
	}
	
	public override void CompleteAction(bool isComplete){
		if(isComplete){
			// A failed redeem leaves the row in place so it can be tried again.
			GameObject.Find("GameController").GetComponent<MailRequest>().RemoveMail(this);
			Object.Destroy(gameObject);
		}
	}
}
