// Stand-in for NGUI's UIPanel: keeps the clip rectangle (centre x, y, width, height); no clipping.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	[SerializeField] Vector4 mClipRange;

	public Vector4 clipRange {
		get { return mClipRange; }
		set { mClipRange = value; }
	}
}
