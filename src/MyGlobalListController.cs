/*
 * Fills a grid with rows from a list of Score objects, placing row i at y = -i × cellHeight and
 * naming each row by its zero-padded index. Unlike the other list controllers, it inserts no extra
 * rows, keeps the prefab's scale, and leaves the panel's position and clip range alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyGlobalListController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		_myGlobalListGrid = myGlobalListGrid.GetComponent<UIGrid>();

		isStart = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void ClearChild()
	{
		foreach(Transform child in myGlobalListGrid.transform)
		{
			Destroy(child.gameObject);
		}
	}
	
	public void UpdateMyGlobalResult(List<Score> scoreList)
	{
		if(!isStart)
		{
			Start();
		}
		
		myGlobalListGrid.GetComponent<UICenterOnChild>().enabled = false;
		ClearChild();
		if(scoreList.Count>0)
		{
			SetMyGlobalScorePosition(scoreList);
			myGlobalListGrid.GetComponent<UICenterOnChild>().enabled = false;
		}
	}
	
	void SetMyGlobalScorePosition(List<Score> scoreList)
	{
		for(int i=0; i<scoreList.Count; i++)
		{
			scoreList[i].CreateGameObject();
			scoreList[i].gameObject.name = i.ToString("0000000000000000");
			scoreList[i].gameObject.transform.parent = myGlobalListGrid.transform;
			scoreList[i].gameObject.transform.localPosition = new Vector3(0, _myGlobalListGrid.cellHeight*-i, 0);
		}
	}
	
	/// <summary>
	/// A null string gives 0; int.Parse throws FormatException for text that is not an integer.
	/// </summary>
	int GetScore(string s)
	{
		if(s!=null)
			return int.Parse(s);
		else
			return 0;
	}

	public GameObject myGlobalListPanel;
	public GameObject myGlobalListGrid;
	private UIGrid _myGlobalListGrid;
	private bool isStart;
}
