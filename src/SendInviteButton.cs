using UnityEngine;

/// <summary>
/// Forwards a click to the invite controller on the assigned object.
/// </summary>
public class SendInviteButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		inviteFriendController.GetComponent<InviteFriendController>().SendInvite();
	}

	public GameObject inviteFriendController;
}
