/*
 * Fills the high-score popup with the new and old scores, turning the old-score label and value
 * on, and hands a close callback to the button's ClickCallBack component.
 */
using UnityEngine;

public class ShowHighScore: MonoBehaviour {
    public GameObject newHighScoreResult;
    public GameObject oldHighScoreLabel;
    public GameObject oldHighScoreResult;
    public GameObject closeButton;

    // Use this for initialization
    private void Start () {
	
    }
	
    // Update is called once per frame
    private void Update () {
	
    }

    public void UpdateHighScore(int newHighScore, int oldHighScore) {
        // For example, 1234567 shows as "1,234,567". The old score's "##0" format shows 0 as "0".
        newHighScoreResult.GetComponent<UILabel>().text = newHighScore.ToString ("###,###,###");
        NGUITools.SetActive (oldHighScoreLabel, true);
        NGUITools.SetActive (oldHighScoreResult, true);
        oldHighScoreResult.GetComponent<UILabel>().text = oldHighScore.ToString ("###,###,##0");
    }

    public void SetButtonCallBack(CallBackMethod cb) {
        closeButton.GetComponent<ClickCallBack>().SetCallBack (cb);
    }
}
