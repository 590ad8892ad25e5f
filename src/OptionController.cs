/*
 * Options panel behaviour: each frame it shows either the Facebook login or logout button,
 * depending on whether the player is identified through Facebook. It also opens the Game Center
 * leaderboard on request and lets callers attach a callback to the close button.
 */
using UnityEngine;

public class OptionController : MonoBehaviour {
	
	public GameObject loginFacebookButton;
	public GameObject logoutFacebookButton;

	public GameObject closeButton;

	public bool isPauseGameCenter = false;
	// Use this for initialization
	void Start () {
	
	}
	
	public void OpenGameCenter(){
		Dravetia.GameCenter.ShowLeaderboardUI();
	}
	// Update is called once per frame
	void Update () {
		if(PlayerManager.identifierType == IdentifierType.Facebook){
			NGUITools.SetActive(loginFacebookButton, false);
			NGUITools.SetActive(logoutFacebookButton, true);
		}else{
			NGUITools.SetActive(loginFacebookButton, true);
			NGUITools.SetActive(logoutFacebookButton, false);
		}	
	}
	
	public void SetButtonCallBack(CallBackMethod cb){
		closeButton.GetComponent<ClickCallBack>().SetCallBack(cb);
	}
	
}
