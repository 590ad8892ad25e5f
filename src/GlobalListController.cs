/*
 * Builds the global leaderboard the same way as the friend list. UpdateGlobalResult clears the
 * grid and, for a non-empty list, places one row per Score at y = -row × cellHeight, with a
 * free-live row inserted at rows 4, 9, 14 and so on. It then adds a login banner when the player
 * is not on Facebook. The panel is returned to the position and clip range captured in Start, with
 * no scrolling to the player's row.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalListController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		_globalListGrid = globalListGrid.GetComponent<UIGrid>();

		panelPos = new Vector3(globalListPanel.transform.localPosition.x, globalListPanel.transform.localPosition.y, globalListPanel.transform.localPosition.z);
		panelClip = new Vector4(globalListPanel.GetComponent<UIPanel>().clipRange.x, globalListPanel.GetComponent<UIPanel>().clipRange.y, globalListPanel.GetComponent<UIPanel>().clipRange.z, globalListPanel.GetComponent<UIPanel>().clipRange.w);
		isStart = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ClearChild()
	{
		foreach(Transform child in globalListGrid.transform)
		{
			Destroy(child.gameObject);
		}
	}

	public void UpdateGlobalResult(List<Score> scoreList)
	{
		// Start has no guard in this class, so if Unity later calls Start itself, the baseline is
		// captured again from wherever the panel is at that moment.
		if(!isStart)
		{
			Start();
		}

		globalListGrid.GetComponent<UICenterOnChild>().enabled = false;
		ClearChild();

		if(scoreList.Count>0)
		{
			SetGlobalScorePosition(scoreList);
			globalListGrid.GetComponent<UICenterOnChild>().enabled = false;
		}
	}

	void SetGlobalScorePosition(List<Score> scoreList)
	{
		int pageChildNumber = 0;
		for(int i=0; i<scoreList.Count; i++)
		{
			// pageChildNumber is the next free row. After four scores it is 4, so a free-live row
			// takes row 4 and the fifth score takes row 5.
			if(pageChildNumber>0 && (pageChildNumber)%5 == 4)
			{
				GameObject newObj = Instantiate(Resources.Load("Score/FreeLiveObject")) as GameObject;
				newObj.transform.parent = globalListGrid.transform;
				newObj.transform.localPosition = new Vector3(0, _globalListGrid.cellHeight*-pageChildNumber, 0);
				newObj.transform.localScale = new Vector3(1, 1, 1);
				pageChildNumber++;
			}
			scoreList[i].CreateGameObject();
			// Named by list index rather than row index, zero-padded to 16 digits.
			scoreList[i].gameObject.name = "global_s"+i.ToString("0000000000000000");
			scoreList[i].gameObject.transform.parent = globalListGrid.transform;
			scoreList[i].gameObject.transform.localPosition = new Vector3(0, _globalListGrid.cellHeight*-pageChildNumber, 0);
			scoreList[i].gameObject.transform.localScale = new Vector3(1, 1, 1);
			pageChildNumber++;
		}

		if(PlayerManager.identifierType != IdentifierType.Facebook)
		{
			GameObject loginBanner = Instantiate(Resources.Load("Score/ZZZZZloginFacebook")) as GameObject;
			loginBanner.transform.parent = globalListGrid.transform;
			loginBanner.transform.localPosition = new Vector3(0, _globalListGrid.cellHeight*-pageChildNumber, 0);
			loginBanner.transform.localScale = new Vector3(1, 1, 1);
			pageChildNumber++;
		}

		globalListPanel.transform.localPosition = panelPos;
		globalListPanel.GetComponent<UIPanel>().clipRange = panelClip;
	}

	int GetScore(string s)
	{
		// A null string gives 0; int.Parse throws FormatException for text that is not an integer.
		if(s!=null)
			return int.Parse(s);
		else
			return 0;
	}

	public GameObject globalListPanel;
	public GameObject globalListGrid;
	private UIGrid _globalListGrid;
	private bool isStart;
	private Vector4 panelClip;
	private Vector3 panelPos;
}
