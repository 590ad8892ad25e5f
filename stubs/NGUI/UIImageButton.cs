// Stand-in for NGUI's UIImageButton: enabled while its collider is, so a disabled one cannot be
// clicked; no sprite swapping.
using UnityEngine;

public class UIImageButton : MonoBehaviour {
	public bool isEnabled {
		get {
			Collider col = collider;
			return col && col.enabled;
		}
		set {
			Collider col = collider;
			if (col) {
				col.enabled = value;
			}
		}
	}
}
