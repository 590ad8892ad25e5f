using UnityEngine;

public class GameCenterButton : MonoBehaviour {
	public GameObject optionController;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens the leaderboard through the options panel's controller.
	/// </summary>
	void OnClick () {
		optionController.GetComponent<OptionController>().OpenGameCenter();
	}
}
