/*
 * Drives one gem in the tutorial. Three movement modes (plain move, swap and bomb join) are
 * started by the Move methods and advanced by Update, and sprite clips are played by names built
 * from the gem's colour. All three modes share t, currentPosition, moveDestination and distance,
 * so starting one resets the progress of whichever was running. At the end of a plain move the gem
 * may bounce, while swaps and bomb joins call their optional callback. Initialization sets
 * catIndex, from which every clip name is built, so it must come before any clip is played.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialGem : MonoBehaviour {

	#region Unity function

	void Start () {
	}

	public void Initialization(int index,bool n_isSpacial) {
		catIndex = index;
		isSpacial = n_isSpacial;
	}

	void Update () {
		if(isMove) {
			t += Time.deltaTime;
			// Lerp clamps its factor at 1, so the gem lands exactly on the destination and the
			// equality check ends the move; at moveSpeed 2, a distance of 2 takes one second.
			gameObject.transform.position = Vector3.Lerp(currentPosition,moveDestination,t * moveSpeed / distance);
			if(gameObject.transform.position == moveDestination) {
				t = 0.0f;
				isMove = false;
				if(isBounce) {
					PlayBounce();
				}
			}
		}

		if(isSwap) {
			t += Time.deltaTime;
			// Swaps run twice as fast: a distance of 1 at swapSpeed 4 finishes after 0.25 s.
			gameObject.transform.position = Vector3.Lerp(currentPosition,moveDestination,t * swapSpeed / distance);
			if(gameObject.transform.position == moveDestination) {
				t = 0.0f;
				isSwap = false;
				if(swapCallBack != null) {
					swapCallBack();
				}
			}
		}

		if(isMoveBomb) {
			t += Time.deltaTime;
			// Here the duration is distance times joinTime, so a distance of 2 takes 2 * 0.5 = 1
			// s.
			gameObject.transform.position = Vector3.Lerp(currentPosition,moveDestination,t / distance / joinTime);
			if(gameObject.transform.position == moveDestination) {
				t = 0.0f;
				isMoveBomb = false;
				if(bombCallBack != null) {
					bombCallBack();
				}
			}
		}
	}

	#endregion

	#region Animation

	public void MoveUpdate(Vector3 position, bool n_isBounce) {
		t = 0.0f;
		// The start point is captured now, so the interpolation runs from wherever the gem stands
		// when the move begins.
		currentPosition = gameObject.transform.position;
		moveDestination = position;
		distance = Vector3.Distance(currentPosition, moveDestination);
		isBounce = n_isBounce;
		isMove = true;
	}

	public void MoveBomb(Vector3 position) {
		t = 0.0f;
		currentPosition = gameObject.transform.position;
		moveDestination = position;
		distance = Vector3.Distance(currentPosition, moveDestination);
		// Clearing the callback keeps one left from an earlier bomb join from running at the end
		// of this one.
		bombCallBack = null;
		isMoveBomb = true;
	}

	public void MoveBomb(Vector3 position, CallBackMethod cb) {
		t = 0.0f;
		currentPosition = gameObject.transform.position;
		moveDestination = position;
		distance = Vector3.Distance(currentPosition, moveDestination);
		bombCallBack = cb;
		isMoveBomb = true;
	}

	public void MoveSwap(Vector3 position) {
		t = 0.0f;
		currentPosition = gameObject.transform.position;
		moveDestination = position;
		distance = Vector3.Distance(currentPosition, moveDestination);
		swapCallBack = null;
		isSwap = true;
	}

	public void MoveSwap(Vector3 position, CallBackMethod cb) {
		t = 0.0f;
		currentPosition = gameObject.transform.position;
		moveDestination = position;
		distance = Vector3.Distance(currentPosition, moveDestination);
		swapCallBack = cb;
		isSwap = true;
	}

	public void PlayBounce() {
		// Only plain gems bounce; when the bounce clip completes, the handler returns the gem to
		// its idle clip.
		if(type != "Color" && isSpacial == false) {
			gameObject.GetComponent<tk2dSpriteAnimator>().Play(type + "_bounce");
			gameObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = OnCompleteBounceAnimation;
		}
	}
	void OnCompleteBounceAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		gameObject.GetComponent<tk2dSpriteAnimator>().Play(type + "_idle");
	}

	/// <summary>
	/// "bomb" plays the colour's bomb clip and "color" plays the shared colour-cat clip; both mark
	/// the gem as special so it no longer bounces, and any other mode does nothing.
	/// </summary>
	public void ChangeTo(string mode) {
		switch(mode) {
		case "bomb":
			isSpacial = true;
			gameObject.GetComponent<tk2dSpriteAnimator>().Play(type + "_bomb");
			break;
		case "color":
			isSpacial = true;
			gameObject.GetComponent<tk2dSpriteAnimator>().Play("ColorCat_idle");
			break;
		default:
			break;
		}
	}

	public void PlayRandom(string color) {
		gameObject.GetComponent<tk2dSpriteAnimator>().Play(type + "_random_destroy");
		// An earlier bounce or random handler would otherwise run when this clip ends.
		gameObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = null;
	}

	public void PlayRandom(string color,CallBackMethod cb) {
		randomCallBack = cb;
		gameObject.GetComponent<tk2dSpriteAnimator>().Play(type + "_random_destroy");
		// randomCallBack is stored before the clip starts, so the completion handler finds it
		// already set.
		gameObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = OnCompleteRandomAnimation;
	}

	void OnCompleteRandomAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		randomCallBack();
	}

	#endregion

	#region Property

	float moveSpeed {
		get{
			return 2.0f;
		}
	}

	float swapSpeed {
		get{
			return 4.0f;
		}
	}

	float joinTime {
		get{
			return 0.5f;
		}
	}

	/// <summary>
	/// Indexes 0 to 4 map to the five cat colours; any other index gives an empty string, so clip
	/// names lose their colour prefix.
	/// </summary>
	string type {
		get {
			switch(catIndex) {
			case 0:
				return "RedCat";
			case 1:
				return "BlueCat";
			case 2:
				return "GreenCat";
			case 3:
				return "WhiteCat";
			case 4:
				return "YellowCat";
			default:
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// Reads and writes the GameObject's name, so renaming through this property renames the whole
	/// object.
	/// </summary>
	public string name {
		get {return gameObject.name;}
		set {gameObject.name = value;}
	}

	Vector3 currentPosition;
	Vector3 moveDestination;
	float distance;
	float t;

	CallBackMethod swapCallBack;
	bool isSwap;

	bool isMove;

	CallBackMethod bombCallBack;
	bool isMoveBomb;

	bool isBounce;

	int catIndex;

	bool isSpacial;

	CallBackMethod randomCallBack;

	#endregion
}
