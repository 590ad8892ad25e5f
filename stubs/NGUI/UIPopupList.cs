// Stand-in for NGUI's (2.x) UIPopupList: a list of choices. A click opens it as one clickable child per
// item, named after the item; clicking one picks it (setting selection) and closes the list. Picking sends
// functionName with the choice to eventReceiver when it changes and shows it on textLabel. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour {
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	public UILabel textLabel;

	[SerializeField] string mSelection;
	List<GameObject> mOpen = new List<GameObject>();

	public string selection {
		get { return mSelection; }
		set {
			if (mSelection == value) {
				return;
			}
			mSelection = value;
			if (textLabel != null) {
				textLabel.text = mSelection;
			}
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) {
				eventReceiver.SendMessage(functionName, mSelection, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnClick() {
		if (mOpen.Count > 0) {
			Close();
			return;
		}
		foreach (string item in items) {
			GameObject go = new GameObject(item);
			go.transform.parent = transform;
			go.AddComponent<BoxCollider>();
			go.AddComponent<UILabel>().text = item;
			go.AddComponent<Item>().list = this;
			mOpen.Add(go);
		}
	}

	void Close() {
		foreach (GameObject go in mOpen) {
			Destroy(go);
		}
		mOpen.Clear();
	}

	// An open entry of the list: a click picks it.
	public class Item : MonoBehaviour {
		public UIPopupList list;

		void OnClick() {
			list.selection = name;
			list.Close();
		}
	}
}
