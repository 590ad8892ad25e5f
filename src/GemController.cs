/*
 * Drives one gem's GameObject. A Gem links itself in through LinkGem, then asks this controller to
 * move, wait or animate, and hears back through DestroyGem, FinishDestroy or FinishRandomGem when
 * a tween, coroutine or tk2d clip ends. Moves between blocks are stepped by hand in Update. Moves
 * to a destroy point use iTween and set isMoveToDestroy, so Update leaves them alone. One-shot
 * clips set flags that isPlayNonRepeatedAnimation combines, and the start methods do nothing while
 * any of those flags is set.
 */
using UnityEngine;
using System.Collections;

public class GemController : MonoBehaviour {
	
	private Gem _myGem; // Gem
	private GemDestroyer _gemDestroyer; // GemDestroyer
	private Block _currentBlock; // Block
	private GameTimer _gameTimer;
	
	public GameObject mySprite;
	private tk2dSpriteAnimator _mySprite;
	
	// For Move
	private float waitSec;
	private Vector3 currentPosition;
	private Vector3 moveDestination;
	private float distance;
	/// <summary>
	/// Seconds since the current MoveUpdate began; it is reset on arrival and when a new move
	/// starts.
	/// </summary>
	private float t = 0; // waiting time
	
	// For Randam Destroy
	private int tempScore;

	
	// Callback
	private CallBackGemControllerMethod moveUpdateCallBack;
	/// <summary>
	/// Set only by the three-argument PlayRootRandomDestroyAnimation; it is invoked, then cleared,
	/// when that root clip completes.
	/// </summary>
	private CallBackGemControllerMethod rootColorBombCallBack;
	
	
	// Boolean
	private bool _isMove;
	private bool isMoveToDestroy;
	
	private bool isPlayDestroyAnimation;
	private bool isPlayRamdomNewGemAnimation;
	private bool isRandomDestroyAnimation;
	private bool isRandomAnimation;
	private bool isPlayMissAnimation;

	// For Debug
	public bool isReady_m;
	public bool isDestroy_m;
	public bool isMove_m;
	public bool isPlayNonRepeatedAnimation_m;
	public bool isPlayDestroyAnimation_m;
	public bool isPlayRamdomNewGemAnimation_m;
	public bool isRandomDestroyAnimation_m;
	public bool isRandomAnimation_m;
	public bool isHasCurrentBlock_m;
	
	
	private string newColor = string.Empty;
	
	/// <summary>
	/// Column of the current block, or -1 when there is none; y follows the same rule.
	/// </summary>
	public int x { get { if(currentBlock != null) return currentBlock.x; else return -1; } }
	
	public int y { get { if(currentBlock != null) return currentBlock.y; else return -1; } }
	
	public Gem myGem { get { return _myGem; } }
	
	public GemDestroyer gemDestroyer { get { return _gemDestroyer; } }
	
	public Block currentBlock { get { return _currentBlock; } set { _currentBlock = value; }}
	
	
	private float moveSpeed { get { return GemStatic.boardController.gemSpeed; } } // Gem move speed
	private bool isPause { get { return GemStatic.boardController.isPause; } }
	
	public bool isReady { get { return _myGem.isReady; } }

	public bool isMove { get { return _isMove; } set { _isMove = value; } }

	/// <summary>
	/// True while any of the four one-shot clips runs. The miss flag is not included, so PlayMiss
	/// does not check it.
	/// </summary>
	public bool isPlayNonRepeatedAnimation
	{

		get 
		
		{
		
			return (	isPlayDestroyAnimation ||
					isPlayRamdomNewGemAnimation ||
					isRandomDestroyAnimation ||
					isRandomAnimation
					);
		
		}

	}

	
	
	void Start () {
		
		_mySprite = mySprite.GetComponent<tk2dSpriteAnimator>();
		_gemDestroyer = GemStatic.gemDestroyer;
		_gameTimer = GemStatic.gameTimer;
	}
	
	void Update () {
		
				
		// For Debug
		isReady_m = myGem.isReady;
		isDestroy_m = myGem.isDestroy;
		isMove_m = myGem.isMove;

		isPlayNonRepeatedAnimation_m = isPlayNonRepeatedAnimation;
		isPlayDestroyAnimation_m = isPlayDestroyAnimation;
		isPlayRamdomNewGemAnimation_m = isPlayRamdomNewGemAnimation;
		isRandomDestroyAnimation_m = isRandomDestroyAnimation;
		isRandomAnimation_m = isRandomAnimation;
		
		
		if (currentBlock != null) {
			isHasCurrentBlock_m = true;
		} else {
			isHasCurrentBlock_m = false;
		}
		
		
		// GemMover
		if (isMove && !isMoveToDestroy && myGem.isReadyToMove && !isPause) {
			
			t += Time.deltaTime;

			// The lerp fraction is elapsed time × speed / distance, and Vector3.Lerp clamps it to
			// 1. For example, a distance of 2 at speed 4 reaches the end after 0.5 s.
			this.gameObject.transform.position = Vector3.Lerp(currentPosition, moveDestination, (t * moveSpeed / distance));

			
			// Once the fraction reaches 1, the clamped lerp lands exactly on moveDestination, so
			// Unity's approximate Vector3 equality is met.
			if (this.gameObject.transform.position == moveDestination) {
				
				t = 0;
				
				if (moveUpdateCallBack != null) {
					
					moveUpdateCallBack();
					
				} else {
					
					Debug.Log(this.gameObject.name + " moveUpdateCallBack == NULL");
					
				}
				
				isMove = false;
				
			}
			
		} //if
	}

	public void LinkGem(Gem g)
	{
		_myGem = g;
	}
	
	/* This method is called when "Find same color gem and wait callback from its, move to destroy".
	 */
	public void MoveToDestroy(Vector3 des, int score, float time) {
		
		// Ignored unless the gem may move; the gem leaves the destroyer's update list before the
		// tween starts.
		if( this.gameObject != null && myGem.isReadyToMove ) {

			GemStatic.gemDestroyer.RemoveUpdateList(myGem);
			
			isMove = true;
			isMoveToDestroy = true;
			tempScore = score;
			
			myGem.gameObject.name = "MoveToDestroy";
			
			// iTween calls OnMoveToDestroyComplete by name on this GameObject, so renaming that
			// method breaks the hand-off. The target z is offset by -3.
			iTween.MoveTo(this.gameObject, iTween.Hash("x", des.x, "y", des.y, "z", des.z - 3f, "time", time,
			                                           "oncomplete", "OnMoveToDestroyComplete", "oncompletetarget", this.gameObject));
			
		}
		
	}
	
	private void OnMoveToDestroyComplete() {
		
		isMove = false;

		myGem.DestroyGem(tempScore);

	}
	
	
	/* This method is called when "Control Class destroyed".
	 */
	public void WaitToDestroy(float sec, int score) {
		
		
		// The flags are set as in MoveToDestroy so the Update mover stays idle during the wait.
		// The coroutine is started by name and must match WaitComplete.
		isMove = true;
		isMoveToDestroy = true;
		tempScore = score;
		waitSec = sec;
		StartCoroutine("WaitComplete");
		
	}
	
	public IEnumerator WaitComplete() {
		
		yield return new WaitForSeconds(waitSec);

		myGem.currentBlock.DisplayFirework(myGem.isSpacial);
		
		isMove = false;

		myGem.DestroyGem(tempScore);
	}
	
	
	public void MoveToBlock(Block b) {
		
		if( this.gameObject != null && myGem.isReadyToMove ) {
		
			GemStatic.gemDestroyer.RemoveUpdateList(myGem);

			// currentBlock is switched before the move starts, so x and y report the destination
			// while the gem travels; on arrival, OnMoveComplete calls the block's GemArrived.
			currentBlock = b;
			MoveUpdate(b.gameObject.transform.position, new CallBackGemControllerMethod (OnMoveComplete));
			
		}
	}
	
	private void OnMoveComplete() {
		
		isMove = false;
		
		if (currentBlock != null) {
			currentBlock.GemArrived();
		}
		
	}
	
	
	private void MoveUpdate(Vector3 position, CallBackGemControllerMethod callBack) {
		
		// The start point and distance are captured at call time, and t restarts at 0 so a new
		// move does not inherit progress from an earlier one.
		t = 0;
		currentPosition = this.gameObject.transform.position;
		moveDestination = position;
		distance = Vector3.Distance(currentPosition, moveDestination);
		
		moveUpdateCallBack = callBack;
		
		isMove = true;
		
	}
	
	private void OnTapHit() {
		
		if ( !GemStatic.pauseGame.isPause ) {
			
			// A tap reaches the gem only if it is ready, not queued in the destroyer's update
			// list, and the game timer has not run out; otherwise it is logged and dropped.
			if (isReady && !GemStatic.gemDestroyer.isInUpdateList(myGem) && !_gameTimer.isTimeout) {
				
				myGem.OnClick();
				
			} else {
				
				Debug.Log(this.name + " Not Ready.");
				
			}
			
		}
		
	}
	
	
	/* Animator
	 * 
	 */
	public void SetSprite(string s) 
	{
		
		// Gem constructors call this right after Instantiate, before Start has run, so the
		// animator is fetched here if Start has not cached it yet.
		if (_mySprite == null) {
			_mySprite = mySprite.GetComponent<tk2dSpriteAnimator>();
		}
		
		_mySprite.Play(s);
		
	}
	
	public void DestroyAnimation(int score) {
		
		// Finishes at once without a clip, so the gem's FinishDestroy runs inside this call.
		myGem.FinishDestroy();
 
		
	}
	
	private void OnCompleteDestroyAnimate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		
		isPlayDestroyAnimation = false;
		
		myGem.FinishDestroy();
		
	}
	
	public void RamdomNewGemAnimation(string nc) {
		
		newColor = nc;
		
		if( !isPlayNonRepeatedAnimation ) {
			
			isPlayRamdomNewGemAnimation = true;
			
			// FinishRandomGem runs first, and the bounce clip name is built from the type after
			// that call.
			myGem.FinishRandomGem(newColor);

			if( !_myGem.isSpacial ) {
				
				_mySprite.Play(_myGem.type + "_bounce");
				_mySprite.AnimationCompleted = new System.Action <tk2dSpriteAnimator, tk2dSpriteAnimationClip> (OnCompleteFadeInRamdomNewGemAnimation);
				
			} else {
				
				// Special gems get no bounce clip, so the flag is cleared at once.
				isPlayRamdomNewGemAnimation = false;
				
			} 				
			
		} 
		
	}
	
	private void OnCompleteFadeInRamdomNewGemAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		
		isPlayRamdomNewGemAnimation = false;
		

	}
	
	
	public void PlayRandomDestroyAnimation(int score) {
		
		if( !isPlayNonRepeatedAnimation ) {
			
			isRandomDestroyAnimation = true;
			tempScore = score;
			this.name = "Child";
			
			_mySprite.Play(_myGem.type + "_random_destroy");
			// Assigning AnimationCompleted replaces any earlier handler, so only the handler from
			// the latest Play call fires.
			_mySprite.AnimationCompleted = new System.Action <tk2dSpriteAnimator, tk2dSpriteAnimationClip> (OnCompleteRandomDestroyAnimation);
			
		} 
		
	}
	
	private void OnCompleteRandomDestroyAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		
		isRandomDestroyAnimation = false;
		
		_myGem.DestroyGem(tempScore);
		
	}
	
	// This method is called when on destination(Control)
	public void PlayRootRandomDestroyAnimation(string newType, int score) {

		// Skipped entirely while another one-shot clip runs; in that case there is no pause, and
		// no callback is stored.
		if( !isPlayNonRepeatedAnimation ) {

			// Clearing the callback makes completion fall through to DestroyAnimation.
			rootColorBombCallBack = null;

			isRandomDestroyAnimation = true;

			GemStatic.soundControllerObj.SendMessage("PlayRandom");

			Debug.Log("Pause Game");

			// The game is paused for the clip and unpaused in
			// OnCompleteRootRandomDestroyAnimation.
			GemStatic.pauseGame.PauseGamePlay(true, false, true, true, true, true, false);
			
			newColor = newType;
			tempScore = score;
			this.name = "RootCatColorBomb";


			_mySprite.Play(newType + "_random_destroy");
			_mySprite.AnimationCompleted = new System.Action <tk2dSpriteAnimator, tk2dSpriteAnimationClip> (OnCompleteRootRandomDestroyAnimation);
			
		} 

	}

	// For ColorCatBomb
	public void PlayRootRandomDestroyAnimation(string newType, int score, CallBackGemControllerMethod cb) {

		if( !isPlayNonRepeatedAnimation ) {

			rootColorBombCallBack = cb;

			isRandomDestroyAnimation = true;

			GemStatic.soundControllerObj.SendMessage("PlayRandom");

			Debug.Log("Pause Game");

			GemStatic.pauseGame.PauseGamePlay(true, false, true, true, true, true, false);
			
			newColor = newType;
			tempScore = score;
			this.name = "RootCatColorBomb";
			
			_mySprite.Play(newType + "_random_destroy");
			_mySprite.AnimationCompleted = new System.Action <tk2dSpriteAnimator, tk2dSpriteAnimationClip> (OnCompleteRootRandomDestroyAnimation);
			
		} 

	}
	
	
	private void OnCompleteRootRandomDestroyAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		
		// The gem takes the chosen colour only now.
		_myGem.type = newColor;
		
		// The flag is cleared before the callback runs, so the callback's own
		// PlayRootRandomDestroyAnimation passes the guard.
		isRandomDestroyAnimation = false;

		GemStatic.pauseGame.UnPauseGamePlay();

		if (rootColorBombCallBack != null) {

			rootColorBombCallBack();
			// The callback's two-argument call has already cleared it, so the next completion goes
			// to DestroyAnimation.
			rootColorBombCallBack = null;
			
		} else {
			
			GemStatic.soundController.PlayDestroy("normal");
			DestroyAnimation(tempScore);
			
		}

	}
	
	
	public void PlayMiss() {
		
		// The miss flag blocks a second miss until the clip ends; the completion handler then
		// returns the gem to _idle, or to _bomb for a special gem.
		if (!isPlayMissAnimation) {
			
			isPlayMissAnimation = true;
			
			if( !_myGem.isSpacial ) {
				
				_mySprite.Play(_myGem.type + "_miss");
				
				
				
				
			} else {
				
				_mySprite.Play(_myGem.type + "_miss");
				
			}
			
			_mySprite.AnimationCompleted = new System.Action <tk2dSpriteAnimator, tk2dSpriteAnimationClip> (OnCompleteMissAnimation);
			
		} 
		
		
		
	}
	
	private void OnCompleteMissAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		
		isPlayMissAnimation = false;
	
		if( !_myGem.isSpacial ) {
		
			_mySprite.Play(_myGem.type + "_idle");
		
		} else {
		
			_mySprite.Play(_myGem.type + "_bomb");
		
		}
	}
	
	public void PlayBounce() {
		
		// There is no bounce for the "Color" gem or for special gems; the completion handler
		// returns to _idle.
		if (_myGem.type != "Color") {
			if( !_myGem.isSpacial ) {
				
				_mySprite.Play(_myGem.type + "_bounce");
				_mySprite.AnimationCompleted = new System.Action <tk2dSpriteAnimator, tk2dSpriteAnimationClip> (OnCompleteBounceAnimation);
				
			}
		}
	}
	
	private void OnCompleteBounceAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		
		_mySprite.Play(_myGem.type + "_idle");

	}
}
