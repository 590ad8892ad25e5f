// Stand-in for NGUI's TweenColor: sets the colour of the widget on its object at once (no fade).
using UnityEngine;

public class TweenColor : UITweener {
	Color mColor = Color.white;

	public Color color {
		get {
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.color : mColor;
		}
		set {
			mColor = value;
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) {
				widget.color = value;
			}
		}
	}

	public static TweenColor Begin(GameObject go, float duration, Color color) {
		TweenColor tween = go.GetComponent<TweenColor>();
		if (tween == null) {
			tween = go.AddComponent<TweenColor>();
		}
		tween.color = color;
		tween.enabled = true;
		return tween;
	}
}
