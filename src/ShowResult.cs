/*
 * Plays the end-of-round result panel as a timed sequence, then asks ServerRequest to refresh
 * state once both that sequence and the score submission have finished. UpdateResultPanel fills
 * the labels at once and starts WaitFun, which steps through score, experience, stars and coins
 * with sounds and pauses. SendScoreComplete arrives separately with the server reply. Update waits
 * for both flags and passes the reply on, and UpdateAfterScoreComplete closes the panel.
 */
using UnityEngine;
using System.Collections;

public class ShowResult : MonoBehaviour {

	public GameObject scoreResult;
	public GameObject bonusScoreResult;
	public GameObject bonusPercentLabel;
	public GameObject levelPanel;
	public GameObject expLabel;
	public GameObject coinRewardLabel;
	public GameObject coinStatLabel;
	public GameObject coinSpawner;
	public GameObject starSpawner;
	private int score;
	private int bonusScore;
	private bool isUpdateFinish = false;
	private bool isSendScoreComplete = false;
	private string result;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The animation and the reply may finish in either order. Clearing both flags before the
		// call makes UpdateAfterScore run once per result.
		if(isUpdateFinish && isSendScoreComplete){
			isUpdateFinish = false;
			isSendScoreComplete = false;
			GemStatic.gameControllerObj.GetComponent<ServerRequest>().UpdateAfterScore(result);
		}
	}

	/// <summary>
	/// Keeps the reply so Update can forward it once the animation is also done.
	/// </summary>
	public void SendScoreComplete(string r){
		result = r;
		isSendScoreComplete = true;
	}

	public void UpdateAfterScoreComplete(){
		CloseResultPanel();
	}

	IEnumerator WaitFun () {
		yield return new WaitForSeconds (2);
		// Folds the bonus into the score label and zeroes the bonus label. The wait uses the
		// larger speedSec of the two labels, so values of 1.5 and 2 give a 3-second pause.
		scoreResult.GetComponent<NumberLabel>().num = score+bonusScore;
		bonusScoreResult.GetComponent<NumberLabel>().num = 0;
		float waitScoreTime = Mathf.Max(scoreResult.GetComponent<NumberLabel>().speedSec, bonusScoreResult.GetComponent<NumberLabel>().speedSec);
		//score sound play();
		GemStatic.soundController.PlayResultCoin();
		yield return new WaitForSeconds (waitScoreTime+1);

		// Hands the experience shown earlier to the level panel, then clears its label.
		levelPanel.GetComponent<LevelPanelController>().StartPlay(expLabel.GetComponent<NumberLabel>().num);
		expLabel.GetComponent<NumberLabel>().num = 0;

		// The spawner's isTest flag stays on for 0.9 seconds alongside the star sound.
		starSpawner.GetComponent<CoinSpawner>().isTest = true;
		//star sound play();
		GemStatic.soundController.PlayResultStar();
		yield return new WaitForSeconds (0.9f);
		starSpawner.GetComponent<CoinSpawner>().isTest = false;

		yield return new WaitForSeconds (1);

		// The coin label already counts the coins earned in the round; of the reward, only the flat
		// 100 ResultController adds is left to show.
		coinStatLabel.GetComponent<NumberLabel>().num = coinStatLabel.GetComponent<NumberLabel>().num + 100;
		coinRewardLabel.GetComponent<NumberLabel>().num = 0;
		
		coinSpawner.GetComponent<CoinSpawner>().isTest = true;
		//coin sound play();
		GemStatic.soundController.PlayResultCoin();
		yield return new WaitForSeconds (0.9f);
		coinSpawner.GetComponent<CoinSpawner>().isTest = false;

		yield return new WaitForSeconds (1);

		yield return new WaitForSeconds (1);

		// Lets Update proceed once the score reply is also in.
		isUpdateFinish = true;
		//all complete;
	}

	// Update Score and State
	public void UpdateResultPanel(int score, int bonusScore, int bonusPercent, int exp, int coinReward){
		// With the "###,##0" format, 1234 shows as "(1,234%)".
		bonusPercentLabel.GetComponent<UILabel>().text = "(" + bonusPercent.ToString("###,##0") + "%)";
		expLabel.GetComponent<NumberLabel>().isInstant = true;
		expLabel.GetComponent<NumberLabel>().num = exp;
		coinRewardLabel.GetComponent<NumberLabel>().isInstant = true;
		coinRewardLabel.GetComponent<NumberLabel>().num = coinReward;

		scoreResult.GetComponent<NumberLabel>().isInstant = true;
		scoreResult.GetComponent<NumberLabel>().num = score;
		this.score = score;
		bonusScoreResult.GetComponent<NumberLabel>().isInstant = true;
		bonusScoreResult.GetComponent<NumberLabel>().num = bonusScore;
		this.bonusScore = bonusScore;
		// Each call starts a fresh run of the sequence.
		StartCoroutine("WaitFun");
	}

	public void CloseResultPanel(){
		GemStatic.gameController.HideResult ();
	}

}
