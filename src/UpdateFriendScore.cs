using UnityEngine;

/// <summary>
/// This click handler selects the friend tab by sending a message. The target must have a
/// ShowFriendScore method.
/// </summary>
public class UpdateFriendScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		tournamentLabel.GetComponent<UILabel>().text = "weekly ranking Ends in";
		leaderboardController.SendMessage("ShowFriendScore");
	}

	public GameObject tournamentLabel;
	public GameObject leaderboardController;
}
