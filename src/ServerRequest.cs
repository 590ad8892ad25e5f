/*
 * Receives the game's server responses and spreads them over the UI and player state. Socket
 * requests take one of the On methods as their callback. Each callback branches on
 * ConnectionStatus, and on success hands the JSON text to the Update and Check helpers, which each
 * parse it again with MiniJSON. Each helper pushes its part to the heart panel, profile,
 * leaderboards, timers or reward panels. Start caches the component references the handlers use,
 * hooks Socket's push events, then starts the game controller. Retry state for sending the score
 * and for a pending PlayHaven reward is kept in fields between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class ServerRequest : MonoBehaviour {
	
	public GameObject friendListController;
	private FriendListController _friendListController;
	public GameObject globalListController;
	private GlobalListController _globalListController;
	
	public GameObject gameMenuPanel;
	
	public string serverResult = string.Empty;
	
	/// <summary>
	/// Each list is replaced as a whole, not edited in place, whenever a response brings a
	/// non-empty list. An empty or missing list leaves the previous one in place.
	/// </summary>
	public List<Score> friendList = new List<Score>();
	public List<Score> globalList = new List<Score>();
	public List<Score> myGlobalList = new List<Score>();
	
	public GameObject loadPanel;
	public GameObject weekTime;
	private ServerTimer _weekTime;
	
	private HeartController _heartPanel;
	
	private PlayerProfile playerProfile;
	
	public bool isStart = false;
	
	GameController gc;
	
	void Start() {
		_friendListController = friendListController.GetComponent<FriendListController>();
		_globalListController = globalListController.GetComponent<GlobalListController>();
		_weekTime = weekTime.GetComponent<ServerTimer>();
		_heartPanel = GameObject.Find("GameController").GetComponent<HeartController>();
		playerProfile = GemStatic.playerProfile;
		gc = GameObject.Find("GameController").GetComponent<GameController>();
		// Socket's push events are hooked only while Socket reports it is not yet initialized, so
		// a later Start with Socket already up adds no handlers.
		if(!Socket.isSocketInit){
			Socket.onAPIOutOfDate += OnClientOutOfDate;
			Socket.onServerMaintenance += OnServerMaintenance;
			Socket.onDeleteRequest += OnDeleteRequest;
			Socket.onPlayHavenReward += OnPlayHavenReward;
			Socket.onPlayHavenPromotion += OnPlayHavenPromotion;
		}
		
		// The references above are set before the game controller is initialized, since the
		// response handlers read gc, _heartPanel and _weekTime.
		isStart = true;
		GemStatic.gameController.Initialization();
		
	}
	
	public void OnGetFriendList (ConnectionStatus _success, string _response)
	{
		if (_success == ConnectionStatus.Completed) {
		} else {
			Debug.Log("Error onGetFriendList no response");
		}
	}

	public void OnGetInfo(ConnectionStatus _success, string _response){
		
		gc.SetDebugLabel("Contacting Server..");
		
		if (_success == ConnectionStatus.Completed) {
			// Every helper below parses the same response text again on its own. Their results are
			// gathered for the single OnGetInfoCallBack call at the end.
			bool _first = UpdateIsFirst (_response);
			
			gc.SetDebugLabel("Loading Weekly Ranking..");
			bool _weeklyRank = UpdateWeeklyRank( _response );
			
			gc.SetDebugLabel("Loading Global Ranking..");
			bool _globalRank = UpdateGlobalRank( _response );
			
			gc.SetDebugLabel("Loading user info..");
			UpdateGetInfo( _response );
			
			gc.SetDebugLabel("Loading Friend List..");
			UpdateScore( _response );
			
			gc.SetDebugLabel("Synchronizing Time..");
			UpdateCountdown( _response );

			gc.SetDebugLabel("Checking Daily Reward..");
			int _daily = UpdateDailyReward( _response );
			
			bool _freePowerup = UpdateFreePowerUp(_response);
			
			gc.OnGetInfoCallBack(_first, _weeklyRank, _globalRank, _daily, _freePowerup);
			
			Dravetia.LocalNotificationService.SetLocalNotification(_response);

		} else if (_success == ConnectionStatus.Cancel) {
			Debug.Log("Cancel: onGetInfo");
			gc.HideLoadingMini();
		} else if (_success == ConnectionStatus.Failed) {
			Debug.Log("Error: onGetInfo");
			LoadGetInfo();
		} else {
			Debug.Log("Error: onGetInfo");
			gc.HideLoadingMini();
			gc.ShowError(_response, "Retry", LoadGetInfo);
			
		}
		
		
	}
	
	public void OnSendScore(ConnectionStatus _success, string _response){
		if (_success == ConnectionStatus.Completed) {
			Debug.Log("onSendScore:  "+_response);
			retrySendScore = 0;
			
			GemStatic.gameController.resultPanel.GetComponent<ShowResult>().SendScoreComplete(_response);
			
			Dravetia.LocalNotificationService.SetLocalNotification( _response );
			
		} else {
			Debug.Log("Error: onSendScore no response");
			// Retry prompts are offered while the counter is 0 through 10. So the first eleven
			// failures in a row each show one, and the twelfth resets the counter and sends the
			// player to the menu instead.
			if(retrySendScore <= 10){
				gc.ShowError (_response+" Retry["+retrySendScore+"]", "Retry", GemStatic.gameControllerObj.GetComponent<ResultController>().SendScore);
				retrySendScore++;
			} else {
				retrySendScore = 0;
				gc.ShowError("Fail to update Score.", gc.ShowMenu);
			}
		}
	}
	
	/// <summary>
	/// Counts failed score sends in a row; a success or passing the limit resets it.
	/// </summary>
	int retrySendScore = 0;
	public void OnSendEnergy(ConnectionStatus _success, string _response){
		if (_success == ConnectionStatus.Completed) {
			// The response must carry a uid. The matching button is looked up by the name
			// "SendHeartButton" plus that uid.
			IDictionary jsons = Json.Deserialize(_response) as IDictionary;
			string uid = jsons["uid"].ToString();
			if(uid != string.Empty){
				int maxPeriod = GameObject.Find("SendHeartButton"+uid).GetComponent<SendHeartButton>().maxPeriod;
				GemStatic.gameController.HideLoadingMini();
				GameObject.Find("SendHeartButton"+uid).GetComponent<SendHeartButton>().SetWaitTime(0, maxPeriod);
				GameObject.Find("SendHeartButton"+uid).GetComponent<UIImageButton>().isEnabled = false;
				
			} else {
				Debug.Log("Error: onSendEnergy no response");
				GemStatic.gameController.HideLoadingMini();
			}

		} else {
			Debug.Log("Error: onSendEnergy no response");
			GemStatic.gameController.HideLoadingMini();
		}
	}
	
	public void OnPlayGame(ConnectionStatus _success, string _response){ 
		if (_success == ConnectionStatus.Completed) {
			// Hearts are refreshed first because the placement choice below reads the heart count.
			_heartPanel.IntialHeart( _response );
			
			Dravetia.LocalNotificationService.SetLocalNotification(_response);
			
			// With hearts left, the game-complete placement is preloaded; with none, the
			// more-games placement is. For example, 0 hearts picks PreLoadingMoreGamesPlacement.
			if(GemStatic.heartController.GetNumHeart() > 0){
				PlayHavenRequest.PreLoadingGameCompletePlacement();
			} else {
				PlayHavenRequest.PreLoadingMoreGamesPlacement();
			}
			
		} else {
			Debug.Log("Error: onPlayGame no response");
		}
		
	}
	
	public void OnAskForEnergy(ConnectionStatus _success, string _response){
		if (_success == ConnectionStatus.Completed) {
			gc.HideLoadingMini();
			// The invite panel is told of completion only when it has an invite pending; otherwise
			// the request just hides the spinner.
			if(gc.inviteFriendPanel.GetComponent<InviteFriendController>().isSendInvite){
				gc.inviteFriendPanel.GetComponent<InviteFriendController>().SendInviteComplete();
			}
		} else {
			gc.HideLoadingMini();
		}
		
	}
	
	public void OnSendEnergyBack(ConnectionStatus _success, string _response){ 
		if (_success == ConnectionStatus.Completed) {
			
		} else {
			
		}
	}
	
	public void OnGetRequestList(ConnectionStatus _success, string _response){ 
		gc.SetDebugLabel("Loading mailbox");
		if (_success == ConnectionStatus.Completed) {
			GemStatic.gameControllerObj.GetComponent<MailRequest>().LoadMailComplete(_response);
		} else {
			Debug.Log("Error: onGetRequestList no response");
			gc.ShowError(_response, "Retry", GemStatic.gameControllerObj.GetComponent<MailRequest>().LoadMail);
		}
	}
	
	/// <summary>
	/// The response is an id suffix. A redeem button with that name wins over a send-back button,
	/// and when neither exists nothing happens.
	/// </summary>
	public void OnDeleteRequest(string _response){
		if(_response != null){
			if(GameObject.Find("RedeemButton"+_response) != null){
				GameObject.Find("RedeemButton"+_response).GetComponent<RedeemButton>().OnCompleteRedeem();
			} else if(GameObject.Find("SendBackButton"+_response) != null){
				GameObject.Find("SendBackButton"+_response).GetComponent<SendBackButton>().OnCompleteSendBack();
			}
		}
	}
	
	public void OnPayment(ConnectionStatus _success, string _response){
		if (_success == ConnectionStatus.Completed) {
			
			// Hearts and profile are updated from the response before the shop is told, so its
			// completion handler sees the new balances.
			UpdateGetInfo( _response );
			
			gc.diamondShopPanel.GetComponent<DiamondShopController>().OnCompleteBuyDiamond(_response);
			
		} else if (_success == ConnectionStatus.Cancel) {
			gc.diamondShopPanel.GetComponent<DiamondShopController>().OnCancelBuyDiamond();
		} else {
			Debug.Log("Error: onExchangeDiamond no response");
			gc.diamondShopPanel.GetComponent<DiamondShopController>().OnFailBuyDiamond();
		}
	}
	
	public void OnBuyEnergy(ConnectionStatus _success, string _response){
		
		if (_success == ConnectionStatus.Completed) {
			
			UpdateGetInfo( _response );
			
			gc.heartShopPanel.GetComponent<HeartShopController>().OnCompleteBuyHeart(_response);
			Dravetia.LocalNotificationService.SetLocalNotification(_response);
			
		} else {
			Debug.Log("Error: onBuyEnergy no response");
			gc.heartShopPanel.GetComponent<HeartShopController>().OnFailBuyHeart();
		}
		
	}
	
	public void OnExchangeDiamond(ConnectionStatus _success, string _response){ 
		if (_success == ConnectionStatus.Completed) {
			
			// Same order as OnPayment: the balances are updated first, then the coin shop's
			// completion runs, which closes that shop.
			UpdateGetInfo( _response );
			
			gc.coinShopPanel.GetComponent<CoinShopController>().OnCompleteBuyCoin(_response);
			
		} else {
			Debug.Log("Error: onExchangeDiamond no response");
			gc.coinShopPanel.GetComponent<CoinShopController>().OnFailBuyCoin();
		}
	}
	
	public void OnBuyExtraTime(ConnectionStatus _success, string _response){
		if (_success == ConnectionStatus.Completed) {
		} else {
			Debug.Log("Error: onBuyExtraTime no response");;
		}
	}
	
	public void OnGetReward(ConnectionStatus _success, string _response){
		if (_success == ConnectionStatus.Completed) {
			
			UpdateGetInfo( _response );
			
			// Each reward panel checks its own pending flag. So one response completes several
			// panels if more than one flag is set.
			if(gc.inviteFriendPanel.GetComponent<InviteFriendController>().isGetRewardInvite){
				gc.inviteFriendPanel.GetComponent<InviteFriendController>().GetRewardComplete();
			}
			
			if(gc.reviewPanel.GetComponent<ReviewController>().isGetRewardReview){
				gc.reviewPanel.GetComponent<ReviewController>().GetRewardComplete();
			}
			
			if(gc.facebookLikePanel.GetComponent<FacebookLikeController>().isGetRewardFacebook){
				gc.facebookLikePanel.GetComponent<FacebookLikeController>().GetRewardComplete();
			}
			
			// The PlayHaven flag is cleared only on success. The failure branch keeps it set, so a
			// resend through the try-again button still finishes here.
			if(isGetPlayHavenReward){
				isGetPlayHavenReward = false;
				GameObject.Find("GameController").GetComponent<GameController>().HideLoadingMini();
			}
			
		} else {
			Debug.Log("Error: onGetReward no response");;
			
			if(gc.inviteFriendPanel.GetComponent<InviteFriendController>().isGetRewardInvite){
				gc.inviteFriendPanel.GetComponent<InviteFriendController>().GetRewardFail();
			}
			
			if(gc.reviewPanel.GetComponent<ReviewController>().isGetRewardReview){
				gc.reviewPanel.GetComponent<ReviewController>().GetRewardFail();
			}
			
			if(gc.facebookLikePanel.GetComponent<FacebookLikeController>().isGetRewardFacebook){
				gc.facebookLikePanel.GetComponent<FacebookLikeController>().GetRewardFail();
			}
			
			if(isGetPlayHavenReward){
				isGetPlayHavenReward = true;
				GameObject.Find("GameController").GetComponent<GameController>().HideLoadingMini();
				GameObject.Find("GameController").GetComponent<GameController>().ShowError("Fail to get reward", "try again", PlayHavenGetReward);
			}
		}
	}
	
	/// <summary>
	/// A PlayHaven promotion is turned straight into a diamond-shop purchase of product pid with
	/// quantity q.
	/// </summary>
	public void OnPlayHavenPromotion(string pid, int q){
		gc.diamondShopPanel.GetComponent<DiamondShopController>().Buy(pid, q);
	}
	
	public void OnLogin(ConnectionStatus _success, string json){
		if (_success == ConnectionStatus.Completed){
			Debug.Log("Login Successful");
		} else {
			Debug.Log("Login Fail");
		}
	}
	
	bool isGetPlayHavenReward = false;
	private int playHavenEnergy = 0;
	private int playHavenCoin = 0;
	private int playHavenDiamond = 0;
	/// <summary>
	/// Amounts are kept in fields so PlayHavenGetReward can resend them unchanged on retry.
	/// </summary>
	public void OnPlayHavenReward(int energy, int coin, int diamond){
		
		// The flag is set before the request goes out, so OnGetReward can tell this reward apart
		// from the panel rewards.
		isGetPlayHavenReward = true;
		playHavenEnergy = energy;
		playHavenCoin = coin;
		playHavenDiamond = diamond;
		
		GameObject.Find("GameController").GetComponent<GameController>().ShowLoadingMini();
		
		PlayHavenGetReward();
		
	}
	
	public void OnClientOutOfDate(string message){
		Debug.Log("onClientOutOfDate");
		// The ok button opens the app page here, and the fan page in OnServerMaintenance.
		GameObject.Find("GameController").GetComponent<GameController>().ShowError(message, "ok", Socket.RequestOpenAppPage);
	}
	
	public void OnServerMaintenance(string message){
		Debug.Log("onServerMaintenance");
		GameObject.Find("GameController").GetComponent<GameController>().ShowError(message, "ok", Socket.RequestOpenFanPage);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// Custom Methods
	
	void PlayHavenGetReward(){		
		Socket.RequestGetReward(playHavenEnergy, playHavenCoin, playHavenDiamond, OnGetReward);
	}
	
	public void LoadGetInfo(){
		// Socket.Init is given OnGetInfo as its callback, so each retry reruns the full info load
		// and every step of OnGetInfo.
		Socket.Init(OnGetInfo, null);	
	}
	
	public bool CheckHighScore(string result){
		
		IDictionary jsons = Json.Deserialize (result) as IDictionary;
		
		// Only the presence of "highscore" marks a new best. The old best is read from
		// "oldhighscore", and anything below 0 is raised to 0, so -1 becomes 0.
		if(jsons["highscore"] != null){
			
			int score = int.Parse(jsons["oldhighscore"].ToString());
			if(score <= 0){
				score = 0;
			}
			// The new score comes from ResultController.sumScore, not from the response.
			gc.UpdateHighScore(GameObject.Find("GameController").GetComponent<ResultController>().sumScore, score);
			
			return true;
		} else {
			return false;
		}
	}
	
	public bool CheckLevelUp(string result){
		IDictionary jsons = Json.Deserialize (result) as IDictionary;
		
		if(jsons["levelup"] != null){
			
			PlayerProfile playerProfile = GemStatic.playerProfile;
			PowerUpController powerUpController = GameObject.Find("GameController").GetComponent<PowerUpController>();
			
			// The level is read from the profile, which UpdateAfterScore loads from this same
			// response before calling here.
			int lv = playerProfile.GetLv();
			
			// Unlock levels are tested in a fixed order, giving code 1 for hint, 2 for time, 3 for
			// frenzy and 4 for double color bomb. If two unlock levels are equal, the earlier one
			// wins. A level that matches none passes false and -1.
			if(lv == powerUpController.hintUnlockLv){
				gc.UpdateLevelUp(lv, true, 1, playerProfile.scoreBonusPercent,  1);
			} else if (lv == powerUpController.timeUnlockLv){
				gc.UpdateLevelUp(lv, true, 1, playerProfile.scoreBonusPercent,  2);
			} else if (lv == powerUpController.frenzyUnlockLv){
				gc.UpdateLevelUp(lv, true, 1, playerProfile.scoreBonusPercent,  3);
			} else if (lv == powerUpController.doubleColorBombUnlockLv){
				gc.UpdateLevelUp(lv, true, 1, playerProfile.scoreBonusPercent,  4);
			} else {
				gc.UpdateLevelUp(lv, false, 1, playerProfile.scoreBonusPercent, -1);
			}
			
			
			return true;
		} else {
			return false;
		}
	}
	
	public bool UpdateFreePowerUp(string result){
		IDictionary jsons = Json.Deserialize (result) as IDictionary;
		
		if(jsons != null && jsons["bonuspowerup"] != null){
			
			IDictionary freePowerUp = jsons["bonuspowerup"] as IDictionary;
			string powerUpId = freePowerUp["powerupid"].ToString();
			string type = freePowerUp["type"].ToString();
			// The bonus's "price" value is what is passed on as the amount.
			string amount = freePowerUp["price"].ToString();
			
			
			GemStatic.freePowerUpController.UpdateBonusPowerUp(powerUpId, type, amount);
			
			return true;
		} else {
			return false;
		}
	}
	
	public void UpdateGetInfo(string result){
		UpdateHeart(result);
		UpdateProfile( result );
		Debug.Log ("Update GetInfo Finish");
	}
	
	public int UpdateDailyReward(string result){
		int rewardDay = -1; 
		
		IDictionary jsons = Json.Deserialize (result) as IDictionary;
		
		if(jsons != null && jsons["getreward"] != null){
			// Returns the day from "getreward" after passing it to the daily reward panel. Returns
			// -1 when the key is missing or the text is not a JSON object.
			rewardDay = GetScore(jsons["getreward"].ToString());
			GemStatic.gameController.dailyRewardPanel.GetComponent<DailyRewardController>().UpdateReward(rewardDay);
			return rewardDay;
		} else {
			return -1;
		}
	}
	
	public void UpdateAfterScore(string result){
		
		// The profile is loaded from this response before CheckHighScore and CheckLevelUp read
		// playerHighScore and GetLv from it.
		UpdateHeart(result);
		UpdateProfile( result );
		UpdateScore( result );
		UpdateCountdown( result );
		
		bool _highScore = CheckHighScore(result);
		if(_highScore){
			Socket.RequestSendScoreOpenGraph(GemStatic.playerProfile.playerHighScore);
		}
		
		bool _levelup = CheckLevelUp(result);
		if(_levelup){
			Socket.RequestLevelUpOpenGraph(GemStatic.playerProfile.GetLv());
		}
		
		bool _weeklyRank = UpdateWeeklyRank( result );
		bool _globalRank = UpdateGlobalRank( result );
		
		Debug.Log ("Update AfterScore Finish");
		
		bool _unlockPowerupFrenzy = false;
		bool _unlockPowerupDoubleColorBomb = false;
		
		if(_levelup){

			// The unlock flags use fixed levels 4 and 5, separate from the PowerUpController
			// levels that CheckLevelUp compares.
			if(GemStatic.playerProfile.GetLv() == 4){
				_unlockPowerupFrenzy = true;
			}
			if(GemStatic.playerProfile.GetLv() == 5){
				_unlockPowerupDoubleColorBomb = true;
			}
			
		}
		
		gc.OnSendScoreCallBack(_highScore, _levelup, _weeklyRank, _globalRank, _unlockPowerupFrenzy, _unlockPowerupDoubleColorBomb);
	}
	
	public bool UpdateWeeklyRank(string result){
		int weekly_rank = -1;
		
		IDictionary jsons = Json.Deserialize (result) as IDictionary;
		
		// Any "lastfriendrank" that is present returns true, even 0. Only ranks 1 to 3 also post a
		// medal, so rank 2 posts one and rank 4 does not.
		if(jsons != null && jsons["lastfriendrank"] != null) {
			weekly_rank = GetScore(jsons["lastfriendrank"].ToString());
			gc.UpdateWeeklyFriend(weekly_rank);
			Debug.Log("Last Week Rank\n"+"Friend: "+weekly_rank);
			
			if(weekly_rank >= 1 && weekly_rank <= 3){
				Socket.RequestWonMedalOpenGraph(weekly_rank);
			}
			
			return true;
		}
		
		Debug.Log ("Weekly Rank No Update.");
		return false;
		
		 
	}
	
	public bool UpdateGlobalRank(string result){
		int global_rank = -1;
		
		IDictionary jsons = Json.Deserialize (result) as IDictionary;
		
		// Same rule as the weekly friend rank, but a top-3 global rank posts a trophy.
		if(jsons != null && jsons["lastglobalrank"] != null) {
			global_rank = GetScore(jsons["lastglobalrank"].ToString());
			gc.UpdateWeeklyGlobal(global_rank);
			Debug.Log("Last Week Global rank: "+global_rank);
			
			if(global_rank >= 1 && global_rank <= 3){
				Socket.RequestWonTrophyOpenGraph(global_rank);
			}
			
			return true;
		}
		
		Debug.Log ("Global Rank No Update.");
		return false;
	}
	
	public bool UpdateIsFirst(string result){
		IDictionary jsons = Json.Deserialize (result) as IDictionary;
		
		// Only the key's presence counts: "is_first": false still returns true, while a JSON null
		// or a missing key returns false.
		if(jsons != null && jsons["is_first"] != null) {
			return true;
		}
		return false;
	}
	
	public void UpdateProfile(string result){
		GemStatic.playerProfile.InitialProfile (result);
	}
	
	public void UpdateHeart(string result){
		_heartPanel.IntialHeart (result);
		
		Debug.Log ("Update Heart Finish.");
	}
	
	public void UpdateLv(string result){
		// UpdateLv and UpdateCoin use the profile cached in Start, while UpdateProfile goes
		// through GemStatic.playerProfile.
		playerProfile.IntialLv (result);
		Debug.Log ("Update Level Finish.");
	}
	public void UpdateScore(string result){
		
		UpdateFriendList (result);
		
		UpdateGlobalList( result );
		
		Debug.Log ("Update Score Finish.");
	}
	
	public void UpdateCountdown(string result){
		_weekTime.SetServerTime(result);
		Debug.Log ("Reload Server countdown Finish");
	}
	
	public void UpdateCoin(string result){
		playerProfile.IntialCoin(result);
	}
	
	private void UpdateFriendList(string result){
		
		List<Score> temp_list = new List<Score>();
		
		IDictionary jsons = Json.Deserialize (result) as IDictionary;
		
		if(jsons != null) {
			
			int period = 0;
			// The list-wide send period is every friend's default offset; a friend's own
			// "sendenergyoffset" replaces only that friend's offset.
			if(jsons["sendenergyperiod"] != null){
				period = GetScore(jsons["sendenergyperiod"].ToString());
			}
			
			IList playerlist = jsons["friendlist"] as IList;
			
			if(playerlist != null){
				foreach (IDictionary data in playerlist) {
					
					string debug = string.Empty;
					
					string uid = data["uid"].ToString();
					debug = debug + uid + " ";
					
					string name = data["name"].ToString();
					debug = debug + name + " ";
					
					int score = 0;
					// The as-string cast yields null for any value that is not a string, and
					// GetScore turns null into 0.
					score = GetScore(data["score"] as string);
					debug += score;
				
					bool isSelf = false;
					// A "myscore" key with any value marks the player's own entry.
					if(data["myscore"] != null){
						isSelf = true;
					}
					debug += isSelf;
					
					int offset = period;
					if(data["sendenergyoffset"] != null){
						offset = GetScore(data["sendenergyoffset"] as string);
					}
					debug += offset.ToString();
					
					// Both the list-wide period and this friend's offset are handed to
					// FriendScore.
					Score _score = new FriendScore(uid, name, score, isSelf, period, offset);
					temp_list.Add(_score);
				}
					
				// An empty friend list keeps the previous list and leaves the controller
				// untouched.
				if(temp_list.Count > 0) {
					
					SortRankScore( temp_list );
					
					Debug.Log("Update friend list: "+temp_list.Count);
					
					if(_friendListController == null){
						_friendListController = friendListController.GetComponent<FriendListController>();
					}
					// Clear empties the old list object, so any code still holding that reference
					// sees it empty. The field then points to the new list.
					friendList.Clear();
					friendList = temp_list;
					_friendListController.UpdateResult(friendList);

				}
			}
		}
	}
	
	private void UpdateGlobalList(string result){
		
		List<Score> temp_list = new List<Score>();

		IDictionary jsons = Json.Deserialize (result) as IDictionary;
		
		// Unlike the friend list, global entries are not sorted here. Each keeps the rank the
		// server sends in its "rank" value, which must be an integer string.
		IList playerlist = jsons["global"] as IList;
		
		if(playerlist != null){
			foreach (IDictionary data in playerlist) {
				
				string debug = string.Empty;
				
				string uid = data["uid"].ToString();
				debug = debug + uid + " ";
				
				string name = data["name"].ToString();
				debug = debug + name + " ";
				
				int score = 0;
				score = GetScore(data["score"] as string);
				debug += score;
				
				bool isSelf = false;
				
				if(data["myscore"] != null){
					isSelf = true;
				}
				debug += isSelf;
				
				string _rank = data["rank"].ToString();
				debug += _rank;
				
				Score _score = new GlobalScore(uid, name, score, isSelf, int.Parse(_rank));
				temp_list.Add(_score);
			}
				
			if(temp_list.Count > 0) {
				Debug.Log("Update global list: "+temp_list.Count);
				
				if(_globalListController == null){
					_globalListController = globalListController.GetComponent<GlobalListController>();
				}
				
				globalList.Clear();
				globalList = temp_list;
				
				_globalListController.UpdateGlobalResult( globalList );
			}
		}
	}
	
	void SortRankScore(List<Score> scoreList){
		// Bubble sort into descending score. Swapping only on a strict less-than keeps tied
		// entries in their original order.
		for (int i = 0; i < scoreList.Count; i++) {
			for (int j = 0; j < scoreList.Count-1; j++) {
				if(scoreList[j].score < scoreList[j+1].score){
					Score temp = scoreList[j];
					scoreList[j] = scoreList[j+1];
					scoreList[j+1] = temp;
				}
			}
		}
		
		int rank = 1;
		int old_score = -1;
		 for (int i = 0; i < scoreList.Count; i++) {
		 	// Ranks are dense: scores 50, 50, 30 get ranks 1, 1, 2. A score of 0 or below always
		 	// takes a fresh rank, so 50, 0, 0 get 1, 2, 3.
		 	if(old_score > scoreList[i].score || old_score < 0 || scoreList[i].score <= 0){
				scoreList[i].rank = rank;
				old_score = scoreList[i].score;
				
				
				
				rank++;
		 	} else {
		 		// A tie copies the rank of the entry just before it, which holds the same score.
		 		scoreList[i].rank = scoreList[i-1].rank;
		 	}
		 }
	}
	
	int GetScore(string s){
		if(s != null){
			// A null or missing value gives 0; any non-integer text makes int.Parse throw.
			return int.Parse(s);
		} else {
			return 0;
		}
	}
	
	/// <summary>
	/// The lists count as changed when their lengths differ or when any position holds a different
	/// entry by the != operator.
	/// </summary>
	bool isUpdateList(List<Score> oldScore, List<Score> newScore){
		if(oldScore.Count != newScore.Count){
			return true;
		}
		
		for (int i = 0; i < oldScore.Count; i++) {
			if(oldScore[i] != newScore[i]){
				return true;
			}
		}
		
		return false;
	}
}
