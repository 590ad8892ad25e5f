using UnityEngine;

public class HowToPlayButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clicking reopens the tutorial through the shared game controller.
	/// </summary>
	void OnClick () {
		GemStatic.gameController.ShowTutorial();
	}
}
