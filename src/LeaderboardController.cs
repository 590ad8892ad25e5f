/*
 * Switches between the friend and global leaderboards as two tabs. Each Show method highlights its
 * own tab (background on, dark blue label, button disabled) and resets the other tab. It also
 * moves the lists sideways: the shown list sits at x = 0 and the hidden one is parked 5000 units
 * to the left. Start looks up each button's Label and Background children before showing the tab
 * chosen by showFriend.
 */
using UnityEngine;

public class LeaderboardController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		_friendButton 	= friendButton.GetComponent<UIButton>();
		friendLabel 	= friendButton.transform.Find("Label").GetComponent<UILabel>();
		frBg			= friendButton.transform.Find("Background").gameObject;
		_globalButton 	= globalButton.GetComponent<UIButton>();
		globalLabel 	= globalButton.transform.Find("Label").GetComponent<UILabel>();
		gbBg			= globalButton.transform.Find("Background").gameObject;
		if(showFriend)
		{
			ShowFriendScore();
		}
		else
		{
			ShowGlobalScore();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowFriendScore()
	{
		NGUITools.SetActive(frBg, true);
		_friendButton.isEnabled = false;

		// Moves right only when the list is not already at x 0, so repeated calls never push it
		// past 0. For example, -5000 becomes 0.
		if(friendList.transform.localPosition.x!=0)
		{
			friendList.transform.localPosition = friendList.transform.localPosition + new Vector3(5000, 0, 0);
		}
		// Label colour as RGB 14, 60, 104 out of 255.
		friendLabel.color = new Color((float)14/255, (float)60/255, (float)104/255);

		NGUITools.SetActive(gbBg, false);
		// Only a list at exactly x 0 is moved, so a list already parked at -5000 stays there.
		if(globalList.transform.localPosition.x==0)
		{
			globalList.transform.localPosition = globalList.transform.localPosition + new Vector3(-5000, 0, 0);
		}
		globalLabel.color = Color.white;
		_globalButton.isEnabled = true;
	}

	public void ShowGlobalScore()
	{
		NGUITools.SetActive(gbBg, true);
		_globalButton.isEnabled = false;

		if(globalList.transform.localPosition.x!=0)
		{
			globalList.transform.localPosition = globalList.transform.localPosition + new Vector3(5000, 0, 0);
		}
		globalLabel.color = new Color((float)14/255, (float)60/255, (float)104/255);

		NGUITools.SetActive(frBg, false);
		if(friendList.transform.localPosition.x==0)
		{
			friendList.transform.localPosition = friendList.transform.localPosition + new Vector3(-5000, 0, 0);
		}
		friendLabel.color = Color.white;
		_friendButton.isEnabled = true;
	}

	public GameObject friendList;
	public GameObject friendButton;
	private UIButton _friendButton;
	private UILabel friendLabel;
	private GameObject frBg;

	public GameObject globalList;
	public GameObject globalButton;
	private UIButton _globalButton;
	private UILabel globalLabel;
	private GameObject gbBg;

	public GameObject serverTimer;
	public bool showFriend = true;
}
