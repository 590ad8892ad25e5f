using UnityEngine;

public class OpenHeartShop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		// Sent by NGUI when this object is clicked.
		GameObject.Find("GameController").GetComponent<GameController>().ShowHeartShop();
	}
}
