/*
 * Fills the level-up popup with the level, the score bonus percent and the diamond reward. It
 * shows either the normal reward panel or the unlock panel with one of four power-up icons.
 * powerupIndex records which power-up was unlocked, and the close button's ClickCallBack receives
 * the callback.
 */
using UnityEngine;

public class ShowLevelUp: MonoBehaviour {
    public GameObject lvLabelResult;
    public GameObject reward_normal;
    public GameObject diamondResultLabel_normal;
    public GameObject reward_unlock;
    public GameObject diamondResultLabel_unlock;
    public GameObject powerupUnlock1;
    public GameObject powerupUnlock2;
    public GameObject powerupUnlock3;
    public GameObject powerupUnlock4;
    public GameObject scoreBonusPercentLabel;
    public GameObject closeButton;
    private int _diamondReward = 1;
    /// <summary>
    /// -1 when the last level-up unlocked no power-up; otherwise the index passed to UpdateLevelUp.
    /// </summary>
    public int powerupIndex = -1;

    // Use this for initialization
    private void Start () {
	
    }
	
    // Update is called once per frame
    private void Update () {
	
    }

    public void UpdateLevelUp(int lv, bool isPowerUpUnlock, int diamondReward, int numScoreBonusPercent, int indexPowerupUnlock) {
        _diamondReward = diamondReward;
        lvLabelResult.GetComponent<UILabel>().text = "LV." + lv.ToString ("###,###,###");
        // For example, 25 shows as "Score Bonus 25%".
        scoreBonusPercentLabel.GetComponent<UILabel>().text = "Score Bonus " + numScoreBonusPercent.ToString ("###,###") + "%";
        // The normal and unlock panels are exclusive: one is turned on and the other off. The
        // diamond amount goes to the label on the shown panel.
        if (!isPowerUpUnlock) {
            powerupIndex = -1;
            NGUITools.SetActive (reward_normal, true);
            NGUITools.SetActive (reward_unlock, false);
            diamondResultLabel_normal.GetComponent<UILabel>().text = _diamondReward.ToString ("###,###");
        } else {
            NGUITools.SetActive (reward_normal, false);
            diamondResultLabel_unlock.GetComponent<UILabel>().text = _diamondReward.ToString ("###,###");
            powerupIndex = indexPowerupUnlock;
            // Index 1 to 4 turns on exactly one matching icon. Any other index leaves the four
            // icons as they were, though the unlock panel is still shown.
            if (indexPowerupUnlock == 1) {
                NGUITools.SetActive (powerupUnlock1, true);
                NGUITools.SetActive (powerupUnlock2, false);
                NGUITools.SetActive (powerupUnlock3, false);
                NGUITools.SetActive (powerupUnlock4, false);
            }
            if (indexPowerupUnlock == 2) {
                NGUITools.SetActive (powerupUnlock1, false);
                NGUITools.SetActive (powerupUnlock2, true);
                NGUITools.SetActive (powerupUnlock3, false);
                NGUITools.SetActive (powerupUnlock4, false);
            }
            if (indexPowerupUnlock == 3) {
                NGUITools.SetActive (powerupUnlock1, false);
                NGUITools.SetActive (powerupUnlock2, false);
                NGUITools.SetActive (powerupUnlock3, true);
                NGUITools.SetActive (powerupUnlock4, false);
            }
            if (indexPowerupUnlock == 4) {
                NGUITools.SetActive (powerupUnlock1, false);
                NGUITools.SetActive (powerupUnlock2, false);
                NGUITools.SetActive (powerupUnlock3, false);
                NGUITools.SetActive (powerupUnlock4, true);
            }
            NGUITools.SetActive (reward_unlock, true);
        }
    }



    /// <summary>
    /// Passes the callback to the close button's ClickCallBack component.
    /// </summary>
    public void SetButtonCallBack(CallBackMethod cb) {
        closeButton.GetComponent<ClickCallBack>().SetCallBack (cb);
    }

}
