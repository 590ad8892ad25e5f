using UnityEngine;

public class ShareButton : MonoBehaviour {
	
	public GameObject CloseButton;
	public string shareMode;
	
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so the button hides or shows as soon as the login type changes away
		// from or back to Facebook. It hides its parts and its collider, not its own object, which
		// would then get no Update to show it again.
		bool isFacebook = PlayerManager.identifierType == IdentifierType.Facebook;
		collider.enabled = isFacebook;
		foreach(Transform part in transform){
			NGUITools.SetActive(part.gameObject, isFacebook);
		}
	}
	
	void OnClick(){
		Debug.Log("Clicked Share");
		GameObject.Find("GameController").GetComponent<ShareController>().Share(shareMode, CloseButton);
	}
}
