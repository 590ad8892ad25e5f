// Stand-in for NGUI's UIButtonMessage: the scene's binding of a button to a method by name. On a
// click it sends functionName (no argument) to target, or to its own object.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick() {
		if (!enabled || string.IsNullOrEmpty(functionName)) {
			return;
		}
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}
