/*
 * Builds a checkbox list of friends from the server's friend list, sends an energy request to the
 * friends the player ticks, then claims a reward for them. UpdateInviteFriendList turns each entry
 * into a Friend, which instantiates a row prefab named after that friend. SendInvite reads the
 * ticked rows, matches them back to Friend objects by name and sends their ids. The count set
 * there later sizes the reward in SendInviteComplete. isSendInvite and isGetRewardInvite mark
 * which of the two server requests is pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds one friend's display name and id together with the row made for them; CreateGameObject
/// finds the label that SetName writes into, so it must run first.
/// </summary>
public class Friend {
	public string uid;
	public string name;
	public GameObject gameObject ;

	public Friend(string n, string uid){
		name = n;
		this.uid = uid;
	}

	protected UILabel nameLabel;
	protected UICheckbox checkbox;

	public void SetName(){
		// Names of 12 characters or more are cut to their first 12, so a 15-character name shows
		// 12 characters and an 11-character name shows whole.
		int limit = 12;
		if (name.Length >= limit) {
			nameLabel.text = name.Substring(0,limit);
		}else{
			nameLabel.text = name;
		}
	}

	public void CreateGameObject(){
		gameObject = Object.Instantiate(Resources.Load("InviteFriend/InviteFriend")) as GameObject;
		gameObject.name = name;
		
		//Set Label
		nameLabel = gameObject.transform.Find("NameLabel").GetComponent<UILabel>();
		checkbox  = gameObject.transform.Find("Checkbox").GetComponent<UICheckbox>();
		
		SetName();
	}
}

public class InviteFriendController : MonoBehaviour {

	public int listLimit = 50;
	public GameObject inviteFriendGrid;
	private List<Friend> inviteList;
	private List<string> inviteNameList;
	private int count;
	public bool isSendInvite;
	public bool isGetRewardInvite;
	
	// Use this for initialization
	void Start () {
		// Both lists are created here, so Start must have run before SendInvite or
		// UpdateInviteFriendList is called.
		inviteList = new List<Friend>();
		inviteNameList = new List<string>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SkipInvite(){
		Dravetia.LumosAnalytic.SendEvent("invite", "daily_invite_skip", true);

		GemStatic.gameController.HideDailyReward();
	}

	public void SendInviteComplete(){
		isSendInvite = false;
		isGetRewardInvite = true;
		// The reward is five per invited friend: three friends sent in SendInvite give count 3 and
		// a request for 15.
		Socket.RequestGetReward(0,count*5,0,GemStatic.serverRequest.OnGetReward);
	}

	public void GetRewardComplete(){
		isGetRewardInvite = false;
		GemStatic.gameController.HideLoadingMini();
		GemStatic.gameController.HideDailyReward();
	}

	/// <summary>
	/// A failed reward request offers the player to send the same reward request again.
	/// </summary>
	public void GetRewardFail(){
		isGetRewardInvite = false;
		GemStatic.gameController.HideLoadingMini();
		GemStatic.gameController.ShowError("Fail to get reward", "try again", SendInviteComplete);
	}

	public void SendInvite(){
		Dravetia.LumosAnalytic.SendEvent("invite", "daily_invite_open", true);

		GemStatic.gameController.ShowLoadingMini();
		string uidFriends = string.Empty;
		// count and inviteNameList are rebuilt on each send, so a retried reward request uses the
		// count from the latest send.
		count = 0;
		inviteNameList.Clear();
		// Selection is read from the rows' checkboxes and kept by row name, which is set to the
		// friend's name when the row is made.
		foreach(Transform child in inviteFriendGrid.transform){
			if(child.transform.Find("Checkbox").GetComponent<UICheckbox>().isChecked){
				inviteNameList.Add(child.name);
			}
		}
		foreach(Friend friend in inviteList){
			// Every Friend whose name matches a ticked row is included, and their ids are joined
			// as a comma list, e.g. "11,42,7".
			if(isInNameList(friend.name)){
				if(uidFriends != string.Empty){
					uidFriends += ",";
				}
				uidFriends += friend.uid;
				count += 1;
			}
		}
		if(uidFriends.Length > 0){
			isSendInvite = true;
			Socket.RequestAskForEnergy(uidFriends,GemStatic.serverRequest.OnAskForEnergy);
		}else{
			isSendInvite = false;
			GetRewardComplete();
		}
	}

	private bool isInNameList(string text){
		if(inviteNameList.Count > 0){
			foreach(string child in inviteNameList){
				if(child == text){
					return true;
				}
			}
		}
		return false;
	}

	public bool UpdateInviteFriendList(){
		int shownCount = 0;
		foreach(Transform child in inviteFriendGrid.transform){
			Destroy(child.gameObject);
		}
		
		inviteList.Clear();
		IList dataResult = Socket.getFriendList;
		Debug.Log("InviteFriendList "+dataResult.Count);
		if(dataResult.Count > 0){
			foreach(IDictionary item in dataResult){
				// Entries without a name or an id are skipped and do not count toward listLimit,
				// so at most listLimit rows are added.
				if(item["name"] != null && item["id"] != null){
					Friend temp = new Friend(item["name"].ToString(),item["id"].ToString());
					temp.CreateGameObject();
					temp.gameObject.name = item["name"].ToString();
					temp.gameObject.transform.parent = inviteFriendGrid.transform;
					temp.gameObject.transform.localPosition = new Vector3(0,0,0);
					temp.gameObject.transform.localScale = new Vector3(1,1,1);
					
					inviteList.Add(temp);
					
					shownCount += 1;
					if(shownCount >= listLimit) break;
				}
			}
			// The grid lays out the new rows; when the friend list is empty the method returns
			// false and the grid stays empty.
			inviteFriendGrid.GetComponent<UIGrid>().repositionNow = true;
			
			return true;
		}else{
			
			return false;
		}
	}
}
