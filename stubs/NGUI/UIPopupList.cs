// Stand-in for NGUI's (2.x) UIPopupList: a list of choices; picking one (setting selection) sends
// functionName with the choice to eventReceiver when it changes. No drop-down is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour {
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";

	[SerializeField] string mSelection;

	public string selection {
		get { return mSelection; }
		set {
			if (mSelection == value) {
				return;
			}
			mSelection = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) {
				eventReceiver.SendMessage(functionName, mSelection, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
