// Stand-in for NGUI's (2.x) UICheckbox: a tick that a click toggles.
using UnityEngine;

public class UICheckbox : MonoBehaviour {
	[SerializeField] bool mChecked;

	public bool isChecked {
		get { return mChecked; }
		set { mChecked = value; }
	}

	void OnClick() {
		if (enabled) {
			isChecked = !isChecked;
		}
	}
}
