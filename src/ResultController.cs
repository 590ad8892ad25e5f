/*
 * Ends a game and reports it. StartResultProgess stops the challenge list, captures score, level
 * bonus, moves and combo, stops play and hides the board. SendScore then shows the result screen
 * and sends the total to the server.
 */
using UnityEngine;


public class ResultController : MonoBehaviour {
	public GameObject resultPanel;
	
	private int score = 0;
	private int bonusScore = 0;
	private int move = 0;
	private int combo = 0;

	public int oldHighScore = 0;
	
	private GameController gc;
	
	public int sumScore{
		get{
			return score + bonusScore;
		}
	}
	
	// Use this for initialization
	void Start () {
		gc = GameObject.Find("GameController").GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
	
	public void StartResultProgess(){
		GameObject.Find("ChallengeListPanel").GetComponent<ChallengeController>().StopPlay();
		score = GameObject.Find("Board").GetComponent<GemDestroyer>().score;
		bonusScore = GemStatic.playerProfile.GetBonusScore(score);
		move = GameObject.Find("Player").GetComponent<Player>().move;
		combo = GameObject.Find("Board").GetComponent<ComboTimer>().combo;

		GameObject.Find("GameController").GetComponent<PlayController>().StopPlay();
		gc.HideBoard();
		SendScore();
	}
	
	public void SendScore(){
		int coin = GemStatic.playerProfile.GetChangeCoin();
		int diamond = GemStatic.playerProfile.GetChangeDiamond();
		
		int exp = 100;

		// Coins shown and sent are the net change during the game plus a fixed 100, and experience
		// is a fixed 100. The server receives score plus bonus.
		gc.ShowResult(score, bonusScore, move, combo, exp, (coin + 100));
		Socket.RequestSendScore(score + bonusScore, (coin + 100), diamond, exp, new Socket.SocketCallback(GameObject.Find("GameController").GetComponent<ServerRequest>().OnSendScore));
	}
	
}
