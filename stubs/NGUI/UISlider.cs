// Stand-in for NGUI's UISlider: keeps the value (clamped to 0..1); no thumb or bar drawn.
using UnityEngine;

public class UISlider : MonoBehaviour {
	[SerializeField] float mValue = 1f;

	public float sliderValue {
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
