using UnityEngine;

/// <summary>
/// This click handler selects the world tab by sending a message. The target must have a
/// ShowGlobalScore method.
/// </summary>
public class UpdateGlobalScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		tournamentLabel.GetComponent<UILabel>().text = "world ranking Ends in";
		leaderboardController.SendMessage("ShowGlobalScore");
	}

	public GameObject tournamentLabel;
	public GameObject leaderboardController;
}
