/*
 * Shows and hides two tutorial visuals with NGUITools. The firework object plays its "Firework"
 * tk2d clip and hides itself in the completion callback, while the hint is shown and hidden only
 * by explicit calls.
 */
using UnityEngine;

public class TutorialBlock : MonoBehaviour {

    public GameObject firework, hint;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlayFireWork()
    {
        NGUITools.SetActive(firework,true);
        firework.GetComponent<tk2dSpriteAnimator>().Play("Firework");
        // The handler is assigned with =, not added, so it replaces any earlier completion handler
        // on this animator.
        firework.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = OnCompleteFireworkAnimate;
    }

    public void OnCompleteFireworkAnimate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId)
    {
        NGUITools.SetActive(firework, false);
    }

    public void PlayHint()
    {
        NGUITools.SetActive(hint,true);
    }
    public void StopHint()
    {
        NGUITools.SetActive(hint, false);
    }
}
