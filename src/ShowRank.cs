/*
 * Shows a result rank as one of four badges. Ranks 1 to 3 each turn on their own badge, and any
 * other rank turns on the plain badge with the number written into a label.
 */
using UnityEngine;

public class ShowRank : MonoBehaviour {

	public GameObject button;
	public GameObject goldRank;
	public GameObject silverRank;
	public GameObject bronzeRank;
	public GameObject normalRank;
	public GameObject rankResult;

	void Start () {

	}

	void Update () {

	}

	/// <summary>
	/// Exactly one of the four badge objects is left active on every path.
	/// </summary>
	public void UpdateRankResult(int rank){
		switch(rank){
		case 1:
			NGUITools.SetActive(goldRank, true);
			NGUITools.SetActive(silverRank, false);
			NGUITools.SetActive(bronzeRank, false);
			NGUITools.SetActive(normalRank, false);
			break;
		case 2:
			NGUITools.SetActive(goldRank, false);
			NGUITools.SetActive(silverRank, true);
			NGUITools.SetActive(bronzeRank, false);
			NGUITools.SetActive(normalRank, false);
			break;
		case 3:
			NGUITools.SetActive(goldRank, false);
			NGUITools.SetActive(silverRank, false);
			NGUITools.SetActive(bronzeRank, true);
			NGUITools.SetActive(normalRank, false);
			break;
		default:
			NGUITools.SetActive(goldRank, false);
			NGUITools.SetActive(silverRank, false);
			NGUITools.SetActive(bronzeRank, false);
			NGUITools.SetActive(normalRank, true);
			// Only the plain badge writes the label, so for ranks 1 to 3 it keeps its old text.
			// "###,###" writes 1234 as "1,234" and writes 0 as an empty string.
			rankResult.GetComponent<UILabel>().text = rank.ToString("###,###");
			break;
		}
	}
	public void SetButtonCallBack(CallBackMethod cb){
		button.GetComponent<ClickCallBack> ().SetCallBack (cb);
	}
}
