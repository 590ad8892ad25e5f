// Stand-in for NGUI's UIWidget: the base of drawn UI elements; keeps the colour, draws nothing.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour {
	[SerializeField] Color mColor = Color.white;

	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}
}
