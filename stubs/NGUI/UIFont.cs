// Stand-in for NGUI's UIFont: a font reference that can point at a replacement font; no glyphs.
using UnityEngine;

public class UIFont : MonoBehaviour {
	[SerializeField] UIFont mReplacement;

	public UIFont replacement {
		get { return mReplacement; }
		set { mReplacement = value; }
	}
}
