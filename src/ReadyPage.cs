/*
 * Runs the intro before play: ShowGame starts a coroutine that shows a banner for each bought
 * power-up, then the ready and go images with sounds, and finally gives the player control and
 * starts the timer, pause button, music and hints. ReplayGame runs a shorter sequence for
 * continuing after dying and then unpauses. StartPlay and StopPlay hide both images.
 */
using UnityEngine;
using System.Collections;

public class ReadyPage : MonoBehaviour {
	public GameObject readyImage;
	public GameObject goImage;
	public GameObject pauseButton;
	public GameObject pauseWebButton;
	
	public GameObject titlepowerup_1;
	public GameObject titlepowerup_2;
	public GameObject titlepowerup_3;
	public GameObject titlepowerup_4;
	public GameObject titlepowerup_5;
		
	// Use this for initialization
	void Start () {
	
	}
	
	public void StartPlay() {
		// Withdraws player control and calls StartTime(false); the intro coroutine later reverses
		// both.
		GemStatic.gameTimer.StartTime(false);
		GemStatic.player.isControl = false;
		NGUITools.SetActive(readyImage,false);
		NGUITools.SetActive(goImage,false);
	}
	
	public void StopPlay() {
		NGUITools.SetActive(readyImage,false);
		NGUITools.SetActive(goImage,false);
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ShowGame() { //Start from title page
		StartCoroutine("ReadyPlayer");
	}
	
	IEnumerator ReadyPlayer() {
		// The pause button stays hidden for the whole intro and is shown again at its end.
		NGUITools.SetActive(pauseButton,false);
		if (GemStatic.powerUpController.isBuyHint) {
			// Each bought power-up gets a banner parented to the marker, destroyed after 1 s, with
			// a 1.5 s wait before the next; five bought power-ups add 7.5 s before the ready
			// image.
			GameObject temp = Instantiate(titlepowerup_1, GameObject.Find("titlepowerup_marker").transform.position, GameObject.Find("titlepowerup_marker").transform.rotation) as GameObject;
		 	temp.transform.parent = GameObject.Find("titlepowerup_marker").transform;
			Destroy(temp, 1);
			yield return new WaitForSeconds(1.5f);
		}
		
		if (GemStatic.powerUpController.isBuyTime) {
			GameObject temp = Instantiate(titlepowerup_2, GameObject.Find("titlepowerup_marker").transform.position, GameObject.Find("titlepowerup_marker").transform.rotation) as GameObject;
		 	temp.transform.parent = GameObject.Find("titlepowerup_marker").transform;
			Destroy(temp, 1);
			yield return new WaitForSeconds(1.5f);
		}
		
		if (GemStatic.powerUpController.isBuyFeverTime) {
			GameObject temp = Instantiate(titlepowerup_3, GameObject.Find("titlepowerup_marker").transform.position, GameObject.Find("titlepowerup_marker").transform.rotation) as GameObject;
		 	temp.transform.parent = GameObject.Find("titlepowerup_marker").transform;
			Destroy(temp, 1);
			yield return new WaitForSeconds(1.5f);
		}
		
		if (GemStatic.powerUpController.isBuyDoubleColorBomb) {
			GameObject temp = Instantiate(titlepowerup_4, GameObject.Find("titlepowerup_marker").transform.position, GameObject.Find("titlepowerup_marker").transform.rotation) as GameObject;
		 	temp.transform.parent = GameObject.Find("titlepowerup_marker").transform;
			Destroy(temp, 1);
			yield return new WaitForSeconds(1.5f);
		}
		
		if (GemStatic.powerUpController.isBuyFrenzy) {
			GameObject temp = Instantiate(titlepowerup_5, GameObject.Find("titlepowerup_marker").transform.position, GameObject.Find("titlepowerup_marker").transform.rotation) as GameObject;
		 	temp.transform.parent = GameObject.Find("titlepowerup_marker").transform;
			Destroy(temp, 1);
			yield return new WaitForSeconds(1.5f);
		}
		
		
		NGUITools.SetActive(readyImage,true);
		GemStatic.soundController.PlayReady();
		yield return new WaitForSeconds(1.5f);
		
		NGUITools.SetActive(readyImage,false);
		NGUITools.SetActive(goImage,true);
		GemStatic.soundController.PlayGo();
		yield return new WaitForSeconds(1);
		
		NGUITools.SetActive(goImage,false);
		GemStatic.soundController.PlayStageBGM(true);
		
		// Control, timer and pause button are enabled only after the go image is hidden.
		GemStatic.player.isControl = true;
		GemStatic.gameTimer.StartTime(true);
		NGUITools.SetActive(pauseButton, true);
		
		GemStatic.playerObj.GetComponent<HintTimer>().StartHint();
		
		// Cleared only at the very end, so the flag stays set through the whole intro.
		GemStatic.gameController.isPauseBeforePlay = false;
	}
	
	public void ReplayGame() { //Replay after die
		StartCoroutine("ReadyPlayer2");
	}
	
	IEnumerator ReadyPlayer2() {
		// Skips the power-up banners and the music start of the first intro.
		NGUITools.SetActive(readyImage,true);
		GemStatic.soundController.PlayReady();
		yield return new WaitForSeconds(1.5f);
		
		NGUITools.SetActive(readyImage,false);
		NGUITools.SetActive(goImage,true);
		GemStatic.soundController.PlayGo();
		yield return new WaitForSeconds(1);
		
		NGUITools.SetActive(goImage,false);
		
		GemStatic.player.isControl = true;
		GemStatic.gameTimer.StartTime(true);
		NGUITools.SetActive(pauseButton, true);
		
		// Multiplies the stage music volume by 4 from its current value on every replay.
		GemStatic.soundController.stageBGM.GetComponent<AudioSource>().volume *= 4;
		GemStatic.gameController.isPauseAfterPlay = false;
		// Unpausing comes last, after control, timer and flag are restored.
		GemStatic.pauseGame.UnPauseGamePlay();
	}
}
