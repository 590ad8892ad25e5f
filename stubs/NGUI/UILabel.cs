// Stand-in for NGUI's UILabel: keeps the text; no drawing.
using UnityEngine;

public class UILabel : UIWidget {
	[SerializeField] string mText = "";

	public string text {
		get { return mText; }
		set { mText = value; }
	}
}
