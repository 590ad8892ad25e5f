/*
 * Leaves the current game on click. It hides the pause button, stops play through PlayController
 * and tells the game controller to skip the rest of play, ignoring repeat clicks for one second.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour {

	private bool isClick;
	private float t;
	public GameObject pauseButton;
	public GameObject pauseWebButton;
	private float delaySec = 1.0f;

	void Start () {
	}

	void Update () {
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
			
			NGUITools.SetActive(pauseButton,false);
			GemStatic.gameControllerObj.GetComponent<PlayController>().StopPlay();
			GemStatic.gameController.SkipPlay();
		}
	}
}
