// Stand-in for 2D Toolkit's tk2dSpriteAnimator: plays clips by name in game time, no frames drawn.
// The game's one-shot clips (names ending "_random_destroy", "_bounce", "_miss", and "Firework",
// "Claw_fast") last 15 frames at ClipFps, then stop and raise AnimationCompleted; all others loop.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour {
	const int OneShotFrames = 15;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	tk2dSpriteAnimationClip mClip;
	bool mPlaying;
	float mClipTime;
	float mFps = 30f;

	public float ClipFps {
		get { return mFps; }
		set { mFps = value; }
	}

	// Host-facing: the name of the clip last played (null before any).
	public string CurrentClipName {
		get { return mClip != null ? mClip.name : null; }
	}

	public void Play(string name) {
		mClip = new tk2dSpriteAnimationClip();
		mClip.name = name;
		mClip.wrapMode = IsOneShot(name) ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop;
		mClipTime = 0f;
		mPlaying = true;
	}

	static bool IsOneShot(string name) {
		if (name == null) {
			return false;
		}
		return name.EndsWith("_random_destroy") || name.EndsWith("_bounce") || name.EndsWith("_miss")
			|| name == "Firework" || name == "Claw_fast";
	}

	void Update() {
		if (!mPlaying || mClip.wrapMode != tk2dSpriteAnimationClip.WrapMode.Once) {
			return;
		}
		mClipTime += Time.deltaTime;
		// A small allowance so 15 steps of 1/30 s end on the 15th frame despite float rounding.
		if (mClipTime * mFps < OneShotFrames - 0.001f) {
			return;
		}
		mPlaying = false;
		Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> completed = AnimationCompleted;
		if (completed != null) {
			completed(this, mClip);
		}
	}
}
