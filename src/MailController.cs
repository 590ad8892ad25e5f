/*
 * Shows a list of Mail objects as rows in a scrolling grid. UpdateMailResult discards the old
 * rows, has each Mail create its own row and stacks the rows one cell height apart. It then puts
 * the panel back to the position and clip range captured in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailController : MonoBehaviour {

	public GameObject mailNumLabel;
	public GameObject mailListPanel;
	public GameObject mailListGrid;
	private UIGrid _mailListGrid;

	private Vector4 panelClip;
	private Vector3 panelPos;
	bool isStart;
	public MailController(){
	}


	void Start () {
		_mailListGrid = mailListGrid.GetComponent<UIGrid>();

		panelPos = new Vector3(mailListPanel.transform.localPosition.x,mailListPanel.transform.localPosition.y,mailListPanel.transform.localPosition.z);
		panelClip = new Vector4(mailListPanel.GetComponent<UIPanel>().clipRange.x,mailListPanel.GetComponent<UIPanel>().clipRange.y,mailListPanel.GetComponent<UIPanel>().clipRange.z,mailListPanel.GetComponent<UIPanel>().clipRange.w);
		isStart = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateMailResult(List<Mail> mailList){
		// This can be called before Unity has run Start, so Start is run here first to capture the
		// grid and the panel state.
		if(!isStart) Start();
		ClearChild();
		if(mailList.Count > 0){
			SetMailPosition(mailList);
			SetNumMailLabel(mailList.Count);
		}
	}

	void SetNumMailLabel(int num){
		if(num >= 0) {
			mailNumLabel.GetComponent<UILabel>().text = num.ToString("###,##0");
		}
	}

	void SetMailPosition(List<Mail> mailList) {
		for(int i = 0;i<mailList.Count;i++) {
			// The index is padded to 16 digits, e.g. mail0000000000000002, so all row names have
			// the same length.
			mailList[i].CreateGameObject("mail"+i.ToString("0000000000000000"));
			
			mailList[i].gameObject.transform.parent = mailListGrid.transform;
			// Row i sits i cell heights below the first row: with a cellHeight of 80, row 2 is at
			// y = -160.
			mailList[i].gameObject.transform.localPosition = new Vector3(0, _mailListGrid.cellHeight * (-1 * i), 0);
			mailList[i].gameObject.transform.localScale = new Vector3(1, 1, 1);
		}
		mailListPanel.transform.localPosition = panelPos;
		mailListPanel.GetComponent<UIPanel>().clipRange = panelClip;
		_mailListGrid.repositionNow = true;
	}

	void ClearChild(){
		foreach (Transform child in mailListGrid.transform) {
			Object.Destroy(child.gameObject);
		}
	}
}
