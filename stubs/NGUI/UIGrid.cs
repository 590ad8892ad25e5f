// Stand-in for NGUI's UIGrid: when repositionNow is set, the next Update lays the active children
// out in one column, cellHeight apart, sorted by name.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public float cellHeight = 0f;
	public bool repositionNow = false;

	void Update() {
		if (repositionNow) {
			repositionNow = false;
			Reposition();
		}
	}

	void Reposition() {
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform) {
			if (child.gameObject.activeSelf) {
				children.Add(child);
			}
		}
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < children.Count; i++) {
			Transform t = children[i];
			t.localPosition = new Vector3(0f, -cellHeight * i, t.localPosition.z);
		}
	}
}
