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
		// from or back to Facebook.
		if(PlayerManager.identifierType != IdentifierType.Facebook){
			NGUITools.SetActive(gameObject, false);
		} else {
			NGUITools.SetActive(gameObject, true);
		}
	}
	
	void OnClick(){
		Debug.Log("Clicked Share");
		GameObject.Find("GameController").GetComponent<ShareController>().Share(shareMode, CloseButton);
	}
}
