using UnityEngine;

public class ClosePowerUpShop : MonoBehaviour {
	
	public GameObject PlayGameButton;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick(){
		// Closing the power-up shop resumes play instead of returning to the menu.
		GemStatic.gameController.CotinuePlay ();
	}
}
