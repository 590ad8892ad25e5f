using UnityEngine;

public class FacebookLikeController : MonoBehaviour 
{
	public GameObject facebookPageButton;

	public bool isPauseFacebook = false;

	public bool isGetRewardFacebook = false;

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Asks the server for the page reward first; the page opens only in GetRewardComplete.
	/// </summary>
	public void OpenFacebookPage()
	{
		Debug.Log("Open Facebook Page");
		GemStatic.gameController.ShowLoadingMini();
		isPauseFacebook = false;
		isGetRewardFacebook = true;
		//GameCenter-Archievement swapcats_clicked_facebook
		Dravetia.GameCenter.ReportAchievementProgress("swapcats_clicked_facebook", 100f);
		Dravetia.LumosAnalytic.SendEvent("facebook_page","facebook_page_open",false);
		// A reply goes to ServerRequest.OnGetReward on the GameController.
		Socket.RequestGetReward(0,0,3,new Socket.SocketCallback(GameObject.Find("GameController").GetComponent<ServerRequest>().OnGetReward));
	}

	public void SkipFacebookPage()
	{
		Dravetia.LumosAnalytic.SendEvent("facebook_page","facebook_page_skip",false);
		GemStatic.gameController.HideFacebookLike();
	}
	//Handle to been pause while open a url
	public void Resume()
	{
		isPauseFacebook = false;
		GemStatic.gameController.HideLoadingMini();
		GemStatic.gameController.HideFacebookLike();
	}

	//Talk to server to get reward success
	public void GetRewardComplete()
	{
		//用這個field 判斷離開遊戲
		isPauseFacebook = true;
		isGetRewardFacebook = false;
		Socket.RequestOpenFanPage();
	}
	//Talk to server to get reward failed
	public void GetRewardFail()
	{
		isGetRewardFacebook = false;
		GemStatic.gameController.HideLoadingMini();
	}
}
