/*
 * Loads the player's pending requests from the server, turns them into mailbox entries and keeps
 * the mail counters up to date. LoadMail asks for the list, and the result string reaches
 * LoadMailComplete. UpdateMailList then parses it, merges "Ask" requests from one sender into one
 * SendBackMail, makes a RedeemMail for each "Give", hands the new list to MailController and
 * reports back to the game controller. Update redraws the counters every frame from mailList, and
 * RemoveMail shrinks that list as entries finish. AcceptAll and the two list builders join ids
 * into comma lists for bulk requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailRequest : MonoBehaviour {

	public GameObject mailController;
	MailController _mailController;

	public GameObject mailNumLabel;
	public GameObject mailNumMenu;
	public GameObject mailNumMenuLabel;
	public GameObject mailNumPowerUp;
	public GameObject mailNumPowerUpLabel;

	public GameObject mailListGrid;
	public string mailResult = string.Empty;

	public List<Mail> mailList = new List<Mail>();

	void Start () {
		_mailController = mailController.GetComponent<MailController>();
	}
	
	// Update is called once per frame
	void Update () {
		// Labels and badges are refreshed every frame, so they follow mailList without explicit
		// calls.
		if(mailList.Count > 0){
			mailListGrid.GetComponent<UIGrid>().repositionNow = true;
			SetNumMailLabel(mailList.Count);
		}else{
			SetNumMailLabel(0);
		}
	}

	void SetNumMailLabel(int num){
		if(num >= 0) {
			mailNumLabel.GetComponent<UILabel>().text = num.ToString("###,##0");
		}
		// The menu and power-up badges appear only when at least one mail is waiting.
		if(num > 0) {
			mailNumMenuLabel.GetComponent<UILabel>().text = num.ToString("#0");
			mailNumPowerUpLabel.GetComponent<UILabel>().text = num.ToString("#0");
			NGUITools.SetActive(mailNumMenu,true);
			NGUITools.SetActive(mailNumPowerUp,true);
		}else{
			NGUITools.SetActive(mailNumMenu,false);
			NGUITools.SetActive(mailNumPowerUp,false);
		}
	}

	public void LoadMail(){
		Socket.RequestGetRequestList(GemStatic.serverRequest.OnGetRequestList);
	}

	public void LoadMailComplete(string result){
		UpdateMailList(result);
		Debug.Log("Load Mail Finish");
	}
	
	public void RemoveMail(Mail m){
		int removeIndex = mailList.IndexOf(m);
		if(removeIndex >= 0 && removeIndex < mailList.Count){
			mailList.RemoveAt(removeIndex);
		}
		// Once the last entry is gone, the game returns to the menu.
		if(mailList.Count <= 0){
			GameObject.Find("GameController").GetComponent<GameController>().ShowMenu();
		}
	}

	public void UpdateMailList(string result){

		List<Mail> tempMailList = new List<Mail>();
		
		// The JSON is read as an object whose "data" array lists requests, each with "id", a
		// "from" object holding "name" and "id", a "data" kind and a "message".
		IDictionary dataObject = (IDictionary)MiniJSON.Json.Deserialize(result);
		
		IList dataResult = (IList)dataObject["data"];

		// When the result has no "data" array, nothing changes and the game controller is not
		// called back.
		if(dataResult != null) {
			foreach (IDictionary item in dataResult)  {
				string debugData = string.Empty;
				
				string rid = item["id"].ToString();
				debugData += rid + " ";
				
				IDictionary item_from = (IDictionary)item["from"];
				string fn = item_from["name"].ToString();
				debugData += fn + " ";
				string fid = item_from["id"].ToString();
				debugData += fid + " ";
				string type = item["data"].ToString();
				debugData += type + " ";
				
				string m = item["message"].ToString();
				debugData += m + " ";
				
				Mail temp = null;
				
				// An ask from a sender who is already listed adds its id to that sender's entry,
				// so two asks from one sender become one row carrying both ids; kinds other than
				// "Ask" and "Give" are dropped.
				if(type == "Ask"){
					bool isExist = false;
					for(int i = 0;i<tempMailList.Count;i++){
						if(tempMailList[i].type == "Ask" && tempMailList[i].fid == fid){
							isExist = true;
							SendBackMail sendBackMail = tempMailList[i] as SendBackMail;
							sendBackMail.AddRequestID(rid);
							break;
						}
					}
					if(!isExist){
						temp = new SendBackMail(rid,fid,fn,m,type);
						tempMailList.Add(temp);
					}
				}else if(type == "Give"){
					temp = new RedeemMail(rid,fid,fn,m,type);
					tempMailList.Add(temp);
				}
			}
			// The game controller is told true whenever at least one entry was parsed, and false
			// when none was.
			if(tempMailList.Count > 0){
				if(isUpdateList(mailList,tempMailList)){
					Debug.Log("Update mail list: " + tempMailList.Count);
					// Start may not have run yet when a result arrives, so the reference is
					// fetched here if it is missing.
					if(_mailController == null){
						_mailController = mailController.GetComponent<MailController>();
					}
					mailList.Clear();
					mailList = tempMailList;
					_mailController.UpdateMailResult(mailList);
					
					GameObject.Find("GameController").GetComponent<GameController>().FirstCheckStageMailCallBack(true);
				}else{
					Debug.Log("No update mail list.");
					GameObject.Find("GameController").GetComponent<GameController>().FirstCheckStageMailCallBack(true);
				}
			}else{
				Debug.Log("No update mail list.");
				GameObject.Find("GameController").GetComponent<GameController>().FirstCheckStageMailCallBack(false);
			}
		}
	}

	/// <summary>
	/// Sends one redeem request and one send-back request for the whole mailbox; neither has a
	/// callback: each row goes when the deletion of its request reaches its button (OnDeleteRequest).
	/// </summary>
	public void AcceptAll(){
		if(mailList.Count > 0){
			string redeemRidList = GetRedeemList();
			Debug.Log("Redeem rid: [" + redeemRidList + "]");
			string[] sendBackList = GetSendBackList();
			string sendBackUidList = sendBackList[0];
			string sendBackRidList = sendBackList[1];
			Debug.Log("SendBack uid: [" + sendBackUidList + "] rid: [" + sendBackRidList + "]");
			
			if(redeemRidList.Length > 0){
				Socket.RequestRedeemEnergy(redeemRidList,null);
			}
			
			if(sendBackUidList.Length > 0 && sendBackRidList.Length > 0){
				Socket.RequestSendEnergyBack(sendBackUidList,sendBackRidList,null);				
			}
		}else{
			Debug.Log("No mail. Empty Mailbox.");
		}
	}

	bool isUpdateList(List<Mail> oldMail, List<Mail> newMail){
		// Lists differ when their lengths differ or when any position holds a different Mail
		// instance.
		if(oldMail.Count != newMail.Count) return true;
		for(int i = 0; i < oldMail.Count; i++){
			if(oldMail[i] != newMail[i]) return true;
		}
		return false;
	}

	public string GetRedeemList(){
		string result = string.Empty;

		foreach(Mail child in mailList){
			// Redeem ids are joined in mailList order, so two gifts with ids 5 and 8 give "5,8".
			if(child.type == "Give"){
				if(result == string.Empty){
					result = child.rid.ToString();
				}else{
					result = result + "," + child.rid.ToString();
				}
			}
		}

		return result;
	}

	public string[] GetSendBackList(){
		string resultUID = string.Empty;
		string resultRID = string.Empty;
		
		foreach(Mail child in mailList) {
			if(child.type == "Ask"){
				// UpdateMailList only creates a SendBackMail for "Ask", so this cast holds for
				// every such entry.
				SendBackMail sendBackMail = child as SendBackMail;
				string ridRequestList = sendBackMail.GetRequestList();
				// The request ids of all senders are joined into one list.
				if(resultRID == string.Empty){
					resultRID = ridRequestList;
				}else{
					resultRID = resultRID + "," + ridRequestList;
				}

				// Both the list and the id are wrapped in commas so that id 7 is not found inside
				// 17: ",17," does not contain ",7,".
				if(resultUID == string.Empty){
					resultUID = child.fid.ToString();
				}else{
					// Each sender is listed once, however many asks they sent.
					if(!("," + resultUID + ",").Contains("," + child.fid.ToString() + ",")){
						resultUID = resultUID + "," + child.fid.ToString();
					}
				}
			}
		}

		// Element 0 holds the sender ids and element 1 the request ids: sender 7 with ids 1 and 2
		// plus sender 9 with id 3 give ["7,9", "1,2,3"].
		string[] tempResult = new string[2];
		tempResult[0] = resultUID;
		tempResult[1] = resultRID;

		return tempResult;
	}
}
