/*
 * Handles the login prompt's two choices. Login records an analytics event, shows the small
 * loading indicator, pauses the game controller during login and starts the Facebook login through
 * Socket, while SkipLogin records a skip event and hides the prompt.
 */
using UnityEngine;

public class LoginController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Login(){
		Dravetia.LumosAnalytic.SendEvent("login", "login1_open", false);

		Debug.Log("Clicked Login Facebook");
		GameObject.Find("GameController").GetComponent<GameController>().ShowLoadingMini();
		GameObject.Find("GameController").GetComponent<GameController>().isPauseWhileLogin = true;
		Socket.LoginFacebook();
	}

	public void SkipLogin(){
		Dravetia.LumosAnalytic.SendEvent("login", "login1_skip", false);
		
		GameObject.Find("GameController").GetComponent<GameController>().HideLogin();
	}
}
