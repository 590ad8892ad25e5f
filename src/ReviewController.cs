/*
 * Runs the review-reward flow. OpenReview shows a loading indicator, records the click for Game
 * Center and analytics, and requests a reward from the server. GetRewardComplete opens the reviews
 * page, while Resume or GetRewardFail hide the indicator.
 */
using UnityEngine;

public class ReviewController : MonoBehaviour {

    /// <summary>
    /// isGetRewardReview is true while the reward request is pending. isPauseReview is true from
    /// opening the reviews page until Resume.
    /// </summary>
    public bool isPauseReview = false;
    public bool isGetRewardReview = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
	
	public void OpenReview(){
		GemStatic.gameController.ShowLoadingMini();
        isGetRewardReview = true;
	    Dravetia.GameCenter.ReportAchievementProgress("swapcats_clicked_review",100f);
		Dravetia.LumosAnalytic.SendEvent("review","review_open",false);
		Socket.RequestGetReward(0,0,3, new Socket.SocketCallback(GemStatic.serverRequest.OnGetReward));
	}

	public void GetRewardComplete(){
        isPauseReview = true;
        isGetRewardReview = false;
		Socket.RequestOpenReviewsPage();
	}
	
	public void SkipReview(){
		Dravetia.LumosAnalytic.SendEvent("review","review_skip",false);
		GemStatic.gameController.HideReview();
	}
	
	public void Resume(){
        isPauseReview = false;
		GemStatic.gameController.HideLoadingMini();
        GemStatic.gameController.HideReview();
	}

    public void GetRewardFail(){
        isGetRewardReview = false;
        GemStatic.gameController.HideLoadingMini();
    }
}
