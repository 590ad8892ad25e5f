/*
 * Posts the player's high score, level or weekly ranks to Facebook through Socket, then closes the
 * share dialog. Share records the close button it is given and, only when the login type is
 * Facebook, picks a request by mode; each request sets _isShare. Resume clears the flag and closes
 * the dialog through the recorded button.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShareController : MonoBehaviour {
	private bool _isShare = false;
	public bool isShare
	{
		get
		{
			return _isShare;
		}
	}
	
	public GameObject closeButton;
	
	private PlayerProfile pf;
	
	// Use this for initialization
	void Start () {	
		pf = GameObject.Find("GameController").GetComponent<PlayerProfile>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Both stay -1 until set from outside. While a rank is 0 or below, its weekly share mode sends
	/// nothing.
	/// </summary>
	public int weeklyRank = -1;
	public int globalRank = -1;
	
	public void Share(string mode, GameObject c_button){
		// The button is stored before the Facebook check, so Resume closes this button even when
		// nothing was shared.
		closeButton = c_button;
		
		if(PlayerManager.identifierType == IdentifierType.Facebook){
			switch(mode){
				case "highscore" :
					Debug.Log("Share HighScore : "+pf.playerHighScore);
					ShareHighScore(pf.playerHighScore);
					break;
					
				case "levelup" :
					Debug.Log("Share LevelUp : "+pf.playerLv);
					ShareLevelUp (pf.playerLv);
					break;
					
				case "weeklyfriend" :
					Debug.Log("Share FriendWeekly : ");
					if(weeklyRank > 0){
						ShareFriendWeekly (weeklyRank);
					}
					break;
					
				case "weeklyglobal" :
					Debug.Log("Share FriendWeekly : ");
					if(globalRank > 0){
						ShareGlobalWeekly (globalRank);
					}
					break;
				
				default:
					Debug.LogError("Missing Share Method found.");
					break;
			}
		} else {
			Debug.Log("Error Not Connect Facebook");
		}
	}
	
	
	public void ShareHighScore(int h_score){
		_isShare = true;
		
		Socket.RequestShareScore(h_score);
	}
	
	public void ShareLevelUp(int lv){
		_isShare = true;
		
		Socket.RequestShareLevelup(lv);
	}
	
	public void ShareFriendWeekly(int rank){
		_isShare = true;
		
		Socket.RequestShareMedal(rank);
	}
	
	public void ShareGlobalWeekly(int rank){
		_isShare = true;
		
		Socket.RequestShareTrophy(rank);
	}
	
	public void Resume(){
		_isShare = false;
		Debug.Log("Share Completed");
		closeButton.SendMessage("OnClick");
	}
	
}
