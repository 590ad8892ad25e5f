/*
 * Starts the Facebook login on click and marks the game controller as paused for the login.
 * Further clicks are ignored until Update has counted delaySec (0.5 s) of frame time.
 */
using UnityEngine;

public class LoginFacebookButton : MonoBehaviour {

	private bool isClick;
	private float t;
	private float delaySec = 0.5f;

	// Use this for initialization
	void Start () {
	
	}

	void Update() {
		if(isClick) {
			t += Time.deltaTime;
			if(t >= delaySec) {
				t = 0;
				isClick = false;
			}
		}
	}
	
	void OnClick () {
		if(!isClick) {
			isClick = true;
			Debug.Log("Clicked Login Facebook");
			GemStatic.gameController.ShowLoadingMini();
			GemStatic.gameController.SetDebugLabel("Connecting Facebook..");
			GemStatic.gameController.isPauseWhileLogin = true;
			Socket.LoginFacebook();
		}
	}
}
