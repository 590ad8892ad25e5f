/*
 * Pauses and resumes selected gameplay systems (board input, iTween animations, and the game,
 * frenzy, combo and hint timers), recording which ones it paused. PauseGamePlay sets the flags and
 * pauses those systems. UnPauseGamePlay resumes only the flagged systems, hides the pause menu,
 * resumes sound and clears every flag.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour {
	public bool isPause = false;
	public GameObject board;
	private GameTimer _gameTimer;
	private FrenzyTimer _frenzyTimer;
	private ComboTimer _comboTimer;
	public GameObject player;
	private HintTimer _hintTimer;
	
	private bool isPauseMove = false;
	
	private bool isPauseiTween = false;
	
	private bool isPauseGameTime = false;
	private bool isPauseFrenzy = false;
	private bool isPauseCombo = false;
	private bool isPauseHint = false;
	
	private bool isStart = false;	
	
	
	/// <summary>
	/// True while board moves or tweens are paused, the two systems that stop play.
	/// </summary>
	public bool isPauseCantPlay{
		get{
			return isPauseMove || isPauseiTween;
		}
	}
	
	// Use this for initialization
	void Start () {
		_gameTimer = board.GetComponent<GameTimer>();
		_frenzyTimer = board.GetComponent<FrenzyTimer>();
		_comboTimer = board.GetComponent<ComboTimer>();
		_hintTimer = player.GetComponent<HintTimer>();
		isStart = true;
	}
	
	// Update is called once per frame
	void Update () {
		// The P key toggles a full pause with the menu shown.
		if(Input.GetKeyDown(KeyCode.P)){
			if(!isPause){
				PauseGamePlay(true, true, true, true, true,true, true);
			}else{
				UnPauseGamePlay();
			}
		}
		
	}
	
	public void UnPauseGamePlay(){
		// A pause or resume can arrive before Unity calls Start, so Start runs here to fetch the
		// timers first. isStart keeps it from running twice.
		if(!isStart){
			Start();
		}
		
		if(isPauseMove){
			GemStatic.boardController.isPause = false;
		}
		
		if(isPauseiTween){
			iTween.Resume();
		}
		
		if(isPauseGameTime){
			_gameTimer.SetPause(false);
		}
		
		if(isPauseFrenzy){
			_frenzyTimer.SetPause(false);
		}
		
		if(isPauseCombo){
			_comboTimer.SetPause(false);
		}
		
		if(isPauseHint){
			_hintTimer.SetPause(false);
		}
		
		// The menu is hidden and sound resumed on every unpause, even when pausing used
		// showPauseMenu false.
		GemStatic.gameController.HidePause();
		GemStatic.soundController.UnPause();
		
		
		isPauseMove = false;
		isPauseiTween = false;
		isPauseGameTime = false;
		isPauseFrenzy = false;
		isPauseCombo = false;
		isPauseHint = false;
		isPause = false;
	}
	
	public void PauseGamePlay(bool pauseMove, bool pauseiTween, bool pauseGameTime, bool pauseFrenzy, bool pauseCombo, bool pauseHint, bool showPauseMenu){
		
		if(!isStart){
			Start();
		}
		
		// Flags are stored first so UnPauseGamePlay resumes exactly these systems. A second call
		// overwrites them.
		isPauseMove = pauseMove;
		isPauseiTween = pauseiTween;
		isPauseGameTime = pauseGameTime;
		isPauseFrenzy = pauseFrenzy;
		isPauseCombo = pauseCombo;
		isPauseHint = pauseHint;
		isPause = true;
		
		
		if(isPauseMove){
			GemStatic.boardController.isPause = true;
		}
		
		if(isPauseiTween){
			iTween.Pause();
		}
		
		if(isPauseGameTime){
			_gameTimer.SetPause(true);
		}
		
		if(isPauseFrenzy){
			_frenzyTimer.SetPause(true);
		}
		
		if(isPauseCombo){
			_comboTimer.SetPause(true);
		}
		
		if(isPauseHint){
			_hintTimer.SetPause(true);
		}
		
		if(showPauseMenu){
			GemStatic.gameController.ShowPause();
		}
        GemStatic.soundController.Pause();
	}
}
