// Stand-in for NGUI's UICamera: there are no text input fields here, so input never has focus.
// (Taps are delivered by the start as OnPress/OnClick messages.)
using UnityEngine;

public class UICamera : MonoBehaviour {
	public static bool inputHasFocus {
		get { return false; }
	}
}
