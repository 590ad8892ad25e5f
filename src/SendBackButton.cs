using UnityEngine;
using System.Collections.Generic;

public class SendBackButton : MonoBehaviour {

	private Mail myMail;
	private string rid = string.Empty;
	private List<string> ridList;
	private string uid = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Every merged request id is sent with the sender id in one request.
	/// </summary>
	void OnClick () {
		GetComponent<UIButton>().enabled = false;
		name = "SendBackButton" + rid.ToString();
		transform.Find("Label").GetComponent<UILabel>().text = "Loading..";
		string temp = string.Empty;
		foreach(string child in ridList){
			if(temp == string.Empty){
				temp += child;
			}else{
				temp = temp + "," + child;
			}
		}
		Socket.RequestSendEnergyBack(uid,temp,null);
	}

	/// <summary>
	/// The list is the mail's own, so ids added to the mail later are included.
	/// </summary>
	public void SetRequestId(string id, List<string> rList, string fid,Mail m){
		rid = id;
		uid = fid;
		ridList = rList;
		myMail = m;
	}

	public void OnCompleteSendBack() {
		Debug.Log("Complete Send Back");
		myMail.CompleteAction(true);
	}
	
	/// <summary>
	/// On failure the entry stays and the UIButton disabled on click is enabled again.
	/// </summary>
	public void OnFailSendBack(){
		myMail.CompleteAction(false);
		GetComponent<UIButton>().enabled = true;
	}
}
