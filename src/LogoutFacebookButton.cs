/*
 * Starts the Facebook logout on click behind the small loading indicator, ignoring further clicks
 * until Update has counted delaySec (0.5 s).
 */
using UnityEngine;

public class LogoutFacebookButton : MonoBehaviour {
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
			Debug.Log("Clicked Logout Facebook.");
			GameObject.Find("GameController").GetComponent<GameController>().ShowLoadingMini();
			Socket.LogoutFacebook();
		}
	}
}
