/*
 * Mailbox entry for one sender's energy requests, which may hold several request ids.
 * UpdateMailList adds ids through AddRequestID as more asks arrive from the same sender.
 * CreateGameObject then builds the row, and SetButton gives SendBackButton the first rid, the
 * whole id list, the sender id and this entry, so one click answers every merged request.
 */
using UnityEngine;
using System.Collections.Generic;

public class SendBackMail : Mail {

	SendBackButton _button;
	
	public List<string> ridList;

	public SendBackMail(string new_rid, string new_fid, string fn, string m,string t) : base() {
		ridList = new List<string>();
		
		rid = new_rid;
		// The first id starts the list, so ridList is never empty.
		ridList.Add(rid);
		fid = new_fid;
		fromName = fn;
		message = m;
		type = t;
	}

	public string GetRequestList(){
		string result = string.Empty;
		foreach(string child in ridList){
			// Ids are joined with commas in arrival order: ["11", "12"] gives "11,12".
			if(result == string.Empty){
				result += child;
			}else{
				result = result + "," + child;
			}
		}
		return result;
	}

	public void AddRequestID(string temp_rid){
		ridList.Add(temp_rid);
	}

	public override void CreateGameObject(string new_name){
		gameObject = Object.Instantiate(Resources.Load("Mail/SendBackMailObject")) as GameObject;
		gameObject.name = new_name;
		
		_nameLabel = gameObject.transform.Find("NameLabel").GetComponent<UILabel>();
		_messageLabel = gameObject.transform.Find("MessageLabel").GetComponent<UILabel>();
		buttonObject = gameObject.transform.Find("SendBackButton").gameObject;
		_button = buttonObject.GetComponent<SendBackButton>();

		fbImage = gameObject.transform.Find("Picture").GetComponent<FacebookImageController>();

		SetName();
		SetMessage();
		SetButton();
		fbImage.LoadImage(fid);
	}

	public override void  SetButton(){
		buttonObject.name = "SendBackButton" + rid.ToString();
		_button.SetRequestId(rid,ridList,fid,this);
	}

	public override void CompleteAction(bool isComplete){
		if(isComplete){
			GameObject.Find("GameController").GetComponent<MailRequest>().RemoveMail(this);
			Object.Destroy(gameObject);
		}
	}
}
