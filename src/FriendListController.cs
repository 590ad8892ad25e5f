/*
 * Builds the scrollable friend leaderboard. UpdateResult clears the grid, places one row per Score
 * plus some inserted rows, and then scrolls the clipped panel so the player's own row is in view.
 * Start records the panel's position and clip range once. Every rebuild first restores that
 * baseline, and CenterMyScore shifts from it, so repeated rebuilds do not add up scroll. Rows are
 * placed by hand at y = -row × cellHeight rather than laid out by the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendListController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// UpdateResult may have run Start already; a second snapshot would take the scrolled
		// position as the baseline.
		if(isStart)
		{
			return;
		}
		_friendListGrid = friendListGrid.GetComponent<UIGrid>();

		panelPos = new Vector3(friendListPanel.transform.localPosition.x, friendListPanel.transform.localPosition.y, friendListPanel.transform.localPosition.z);
		panelClip = new Vector4(friendListPanel.GetComponent<UIPanel>().clipRange.x, friendListPanel.GetComponent<UIPanel>().clipRange.y, friendListPanel.GetComponent<UIPanel>().clipRange.z, friendListPanel.GetComponent<UIPanel>().clipRange.w);
		isStart = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateResult(List<Score> scoreList)
	{
		// Lets a list arrive before Unity has called Start, so the grid reference and the baseline
		// already exist.
		if(!isStart)
		{
			Start();
		}

		// The centring component is switched off before the rebuild and is not switched back on
		// here.
		friendListGrid.GetComponent<UICenterOnChild>().enabled = false;
		ClearChild();
		if(scoreList.Count>0)
		{
			SetScorePosition(scoreList);
		}
	}

	void ClearChild()
	{
		// Destroy is deferred to the end of the frame, so the old rows still exist while the new
		// ones are added.
		foreach(Transform child in friendListGrid.transform)
		{
			Destroy(child.gameObject);
		}
	}

	void SetScorePosition(List<Score> scoreList)
	{
		int myPos = 0;
		int childNumber = 0;
		int pageChildNumber = 0;
		for(int i=0; i<scoreList.Count; i++)
		{
			// pageChildNumber holds the number of rows placed so far. A free-live row goes in
			// whenever that count ends in 4 or 9, so such rows sit at rows 4, 9, 14 and so on, and
			// the fifth score lands on row 5.
			if(pageChildNumber>0 && (pageChildNumber)%5 == 4)
			{
				GameObject newObj = Instantiate(Resources.Load("Score/FreeLiveObject")) as GameObject;
				newObj.transform.parent = friendListGrid.transform;
				newObj.transform.localPosition = new Vector3(0, _friendListGrid.cellHeight*-childNumber, 0);
				newObj.transform.localScale = new Vector3(1, 1, 1);
				childNumber++;
			}
			scoreList[i].CreateGameObject();
			// childNumber is this row's index, zero-padded to 16 digits so that name order matches
			// row order.
			scoreList[i].gameObject.name = "friend_s"+childNumber.ToString("0000000000000000");
			scoreList[i].gameObject.transform.parent = friendListGrid.transform;
			scoreList[i].gameObject.transform.localPosition = new Vector3(0, _friendListGrid.cellHeight*-childNumber, 0);
			childNumber++;
			scoreList[i].gameObject.transform.localScale = new Vector3(1, 1, 1);
			if(scoreList[i].isMyScore)
			{
				// myPos is the 1-based row of the player's score, counting the inserted rows.
				myPos = childNumber;
			}
			pageChildNumber = childNumber;
		}

		if(PlayerManager.identifierType == IdentifierType.Facebook)
		{
			GameObject inv = Instantiate(Resources.Load("Score/InviteFriendObject")) as GameObject;
			inv.transform.parent = friendListGrid.transform;
			inv.transform.localPosition = new Vector3(0, _friendListGrid.cellHeight*-childNumber, 0);
			inv.transform.localScale = new Vector3(1, 1, 1);
			childNumber++;
			pageChildNumber = childNumber;
		}

		// The login banner is appended without updating pageChildNumber, so it does not count in
		// the scroll limits below.
		if(PlayerManager.identifierType != IdentifierType.Facebook)
		{
			GameObject loginBanner = Instantiate(Resources.Load("Score/ZZZZZloginFacebook")) as GameObject;
			loginBanner.transform.parent = friendListGrid.transform;
			loginBanner.transform.localPosition = new Vector3(0, _friendListGrid.cellHeight*-childNumber, 0);
			loginBanner.transform.localScale = new Vector3(1, 1, 1);
			childNumber++;
		}

		friendListPanel.transform.localPosition = panelPos;
		friendListPanel.GetComponent<UIPanel>().clipRange = panelClip;
		// Scrolls only when there are more rows than the six shown and the player's row is past
		// the fourth. For example, myPos 10 of 20 scrolls 6 rows, while myPos 19 of 20 scrolls to
		// the last page, 20 - 6 = 14 rows.
		if(pageChildNumber>showRow)
		{
			if(myPos>4)
			{
				if(myPos<pageChildNumber-2)
				{
					Debug.Log("Center my friend score.");
					CenterMyScore(myPos-4);
				}
				else
				{
					Debug.Log("Center Last friend score.");
					CenterMyScore(pageChildNumber-showRow);
				}
			}
		}
	}

	void CenterMyScore(int offset)
	{
		// Offset 6 with cellHeight 100 gives -600. The clip centre moves down 600 and the panel
		// moves up 600, so the window stays put on screen while the content appears scrolled.
		float showRange = -(offset*_friendListGrid.cellHeight);

		friendListPanel.GetComponent<UIPanel>().clipRange = new Vector4(panelClip.x , panelClip.y+showRange , panelClip.z , panelClip.w);
		friendListPanel.transform.localPosition = new Vector3(panelPos.x , panelPos.y-showRange , panelPos.z);
	}

	int showRow = 6;
	public GameObject friendListPanel;
	public GameObject friendListGrid;
	private UIGrid _friendListGrid;
	private bool isStart;
	private Vector4 panelClip;
	private Vector3 panelPos;
}
