// Stand-in for NGUI's UIButtonMessage: the scene's binding of a button to a method by name. On the
// chosen trigger it sends functionName (no argument) to target, or to its own object.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	void OnClick() {
		if (enabled && trigger == Trigger.OnClick) {
			Send();
		}
	}

	void OnPress(bool isPressed) {
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) {
			Send();
		}
	}

	void Send() {
		if (string.IsNullOrEmpty(functionName)) {
			return;
		}
		GameObject receiver = target != null ? target : gameObject;
		if (includeChildren) {
			SendToTree(receiver.transform);
		} else {
			receiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
		}
	}

	void SendToTree(Transform t) {
		t.gameObject.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
		foreach (Transform child in t) {
			SendToTree(child);
		}
	}
}
