// Stand-in for NGUI's UIButtonColor: tints its target widget while hovered or pressed and restores
// the colour it started with; base of the game's UIButton (src/UIButton.cs).
using UnityEngine;

public class UIButtonColor : MonoBehaviour {
	public GameObject tweenTarget;
	public Color hover = new Color(0.88f, 0.78f, 0.5f, 1f);
	public Color pressed = new Color(0.72f, 0.63f, 0.4f, 1f);
	public float duration = 0.2f;

	protected Color mColor = Color.white;
	protected bool mStarted;

	public Color defaultColor {
		get {
			if (!mStarted) {
				mStarted = true;
				Init();
			}
			return mColor;
		}
		set { mColor = value; }
	}

	protected void Start() {
		if (!mStarted) {
			mStarted = true;
			Init();
		}
	}

	// Remembers the target's own colour as the one to come back to.
	protected void Init() {
		if (tweenTarget == null) {
			tweenTarget = gameObject;
		}
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null) {
			mColor = widget.color;
		}
	}

	// A button shown again is not left tinted.
	protected virtual void OnEnable() {
		if (mStarted && tweenTarget != null) {
			TweenColor.Begin(tweenTarget, 0f, mColor);
		}
	}

	public virtual void OnHover(bool isOver) {
		if (!enabled) {
			return;
		}
		Start();
		TweenColor.Begin(tweenTarget, duration, isOver ? hover : mColor);
	}

	public virtual void OnPress(bool isPressed) {
		if (!enabled) {
			return;
		}
		Start();
		TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mColor);
	}
}
