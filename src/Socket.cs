using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Facebook;
using Prime31;
using UnityEngine;

public class Socket
{
	/// <summary>
	/// Filled only by OnGetFriendListCompleted with the "data" array of the friends Graph response.
	/// It stays null until that response arrives, and getFriendList reorders it in place.
	/// </summary>
	private static IList friendList;
	/// <summary>
	/// Set true on the first Init call, before Facebook init starts. Later Init calls then skip
	/// creating the connection object and subscribing to GameCenter again.
	/// </summary>
	private static bool _isSocketInit;
	private static bool isFacebookInit;
	/// <summary>
	/// Set once any login path reaches OnAuthenticationCompleted. Init then refreshes info directly
	/// instead of rerunning the whole login chain.
	/// </summary>
	private static bool isAuthentication;
	/// <summary>
	/// True only from FB.Login until the login fails or the publish install answers. While it is
	/// set, Authentication does nothing and Init will not refresh info, so a second login chain
	/// cannot start alongside the first.
	/// </summary>
	private static bool whileLoginFacebook;
	/// <summary>
	/// Created once by InitSocketConnection. Every server request reads its publicKey and runs its
	/// "Connection" coroutine on it, so Init must have run before any Facebook-branch Request call.
	/// </summary>
	private static SocketConnection socketConnection;
	/// <summary>
	/// True once Init's first call has run; callers can only read it.
	/// </summary>
	public static bool isSocketInit
	{
		get
		{
			return _isSocketInit;
		}
	}
	/// <summary>
	/// Instance property, so unlike the rest of this static API it needs a Socket instance to read.
	/// </summary>
	public string getAccessToken
	{
		get
		{
			return FB.AccessToken;
		}
	}
	/// <summary>
	/// Each read shuffles the stored list in place, so two reads give different orders and the
	/// field itself is reordered. Shuffle casts every element to IDictionary.
	/// </summary>
	public static IList getFriendList
	{
		get
		{
			if(friendList!=null&&friendList.Count>0)
			{
				Socket.Shuffle(ref Socket.friendList);
			}
			return friendList;
		}
	}
	
	/// <summary>
	/// The string is the server's or local manager's JSON reply, a comma-separated list of ids, or
	/// a plain message, depending on the caller.
	/// </summary>
	public delegate void SocketCallback (ConnectionStatus result, string data);
	public delegate void SocketErrorMessageCallback (string message);
	public delegate void PlayHavenVGP (PlayHaven.PurchaseResolution status, string productIdentifier, string transactionIdentifier, int quantity);
	public delegate void PlayHavenPromotion (string produectId, int quantity);
	public delegate void PlayHavenReward (int energy, int coin, int diamond);
	public delegate void FacebookRequestDelegate (string requestId);
	
	/// <summary>
	/// Appended to every text before hashing in encodeToken, so the server must hash with the same
	/// value for the tokens to match.
	/// </summary>
	private static string secretKey="YOUR_SECRET_KEY";
	/// <summary>
	/// Sent only by the query-string requests (RequestRegisUser and RequestGetInfo); the form posts
	/// don't carry it.
	/// </summary>
	private static int apiVersion=1;
	
	private static string facebookPermission="email,user_games_activity,publish_actions";
	private static string fanPageID="YOUR_FAN_PAGE_ID";
	/// <summary>
	/// The environment variable wins when set. Every server path below is appended directly, so
	/// this value must end with a slash.
	/// </summary>
	private static string url=Environment.GetEnvironmentVariable("GAME_SERVER_URL")??"https://swapcats.example/api/";
	private static string facebookAppPath="https://www.facebook.com/swapcats";
	private static string AppName="Swap Cats";
	private static string achievementRootPath="https://swapcats.example/og/achievements/";
	private static string facebookPaymentRootPath="https://swapcats.example/og/payments/";
	
	/// <summary>
	/// Each path below is relative to url and joined by plain concatenation.
	/// </summary>
	private static string regisUserPath="regisUser.php";
	private static string getInfoPath="getInfo.php";
	private static string getScoreboardPath="getScoreboard.php";
	private static string playGamePath="playGame.php";
	private static string sendScorePath="score.php";
	private static string sendEnergyPath="sendEnergy.php";
	private static string redeemEnergyPath="redeemEnergy.php";
	private static string paymentPath="payment.php";
	private static string exchangeDiamondPath="exchangeDiamond.php";
	private static string buyEnergyPath="buyEnergy.php";
	private static string buyExtraTimePath="buyExtraTime.php";
	private static string beatFriendPath="beatFriend.php";
	private static string getRewardPath="getReward.php";
	
	private static string regularExpressionFormat="to%5B.*%5D=";
	private static string sendEnergyRequestTitle="Send Heart!";
	private static string sendEnergyRequestMessage="Send You a Heart.";
	private static string askForEnergyRequestTitle="Need Help!";
	private static string askForEnergyRequestMessage="Need your Help.";
	
	private static string sendEnergyOpenGraphAction="swapcats:send";
	private static string sendEnergyOpenGraphObjectName="gift";
	private static string sendEnergyOpenGraphObjectUrl="https://swapcats.example/og/life.php";
	private static string highScoreOpenGraphAction=string.Empty;
	private static string highScoreOpenGraphObjectName=string.Empty;
	private static string highScoreOpenGraphObjectUrl=string.Empty;
	private static string levelUpOpenGraphAction="swapcats:reach";
	private static string levelUpOpenGraphObjectName="level";
	/// <summary>
	/// The level number is appended to this URL: level 12 gives "...reachLevel=12".
	/// </summary>
	private static string levelUpOpenGraphObjectUrl="https://swapcats.example/og/levelup.php?reachLevel=";
	private static string wonMedalOpenGraphAction="swapcats:win";
	private static string wonMedalOpenGraphObjectName="weekly_prize";
	/// <summary>
	/// The rank is appended; rank 2 gives "...&amp;rank=2". The trophy URL below works the same
	/// way.
	/// </summary>
	private static string wonMedalOpenGraphObjectUrl="https://swapcats.example/og/weekly_prize.php?opengraph=friend_weekly&rank=";
	private static string wonTrophyOpenGraphAction="swapcats:win";
	private static string wonTrophyOpenGraphObjectName="weekly_prize";
	private static string wonTrophyOpenGraphObjectUrl="https://swapcats.example/og/weekly_prize.php?opengraph=global_weekly&rank=";
	private static string triggerPowerupOpenGraphAction="swapcats:trigger";
	private static string triggerPowerupOpenGraphObjectName="powerup";
	/// <summary>
	/// The powerup or treasure name is appended raw, without escaping, by the callers below.
	/// </summary>
	private static string triggerPowerupOpenGraphObjectUrl="https://swapcats.example/og/powerup.php?powerup=";
	private static string openTreasureChestOpenGraphAction="swapcats:open";
	private static string openTreasureChestOpenGraphObjectName="treasure";
	private static string openTreasureChestOpenGraphObjectUrl="https://swapcats.example/og/treasure_chest.php?treasure_chest=";
	private static string needHeartOpenGraphAction="swapcats:need";
	private static string needHeartOpenGraphObjectName="heart";
	private static string needHeartOpenGraphObjectUrl="https://swapcats.example/og/need_a_heart.php";
	
	private static string androidAppStoreID="com.dechotech.swapcats";
	/// <summary>
	/// Empty until OnGetFacebookNameCompleted stores the Graph "name". It is escaped when put into
	/// query strings.
	/// </summary>
	private static string facebookUsername=string.Empty;
	/// <summary>
	/// Comma-separated ids of friends who also use the app, with the player's own id always last.
	/// It is sent to getInfo and score so the server can build a friends scoreboard.
	/// </summary>
	private static string scoreboardList=string.Empty;
	
	/// <summary>
	/// Replaced on every Init call. It gets the getInfo result after a successful login, or Cancel
	/// with "{}" when the Facebook login fails.
	/// </summary>
	private static event SocketCallback _onAuthenticationCompleted;
	public static event FacebookRequestDelegate onDeleteRequest;
	private static event Facebook.HideUnityDelegate onHideUnity;
	/// <summary>
	/// Holds only the callback of the latest RequestPayment, so a new purchase replaces any earlier
	/// one still waiting.
	/// </summary>
	private static event SocketCallback onPayment;
	/// <summary>
	/// Raised only through OnAPIOutOfDate; its null check means having no subscriber is harmless.
	/// onServerMaintenance works the same way.
	/// </summary>
	public static event SocketErrorMessageCallback onAPIOutOfDate;
	public static event SocketErrorMessageCallback onServerMaintenance;
	
	/// <summary>
	/// Set by RequestPlayHavenVGP and cleared after its first invocation. A later request before
	/// completion overwrites the pending callback.
	/// </summary>
	private static event PlayHavenVGP onPlayHavenVGP;
	public static event PlayHavenPromotion onPlayHavenPromotion;
	public static event PlayHavenReward onPlayHavenReward;
	
	#region Authentication
	/// <summary>
	/// A repeat call only refreshes: it fetches info when already authenticated and no login is
	/// pending, and otherwise reruns Authentication. The first call sets up PlayerManager,
	/// GameCenter and the connection object. Facebook users then wait for FB.Init before
	/// authenticating.
	/// </summary>
	public static void Init (SocketCallback onAuthenticationCompleted, Facebook.HideUnityDelegate onHideUnity=null) {
		Socket._onAuthenticationCompleted=onAuthenticationCompleted;
		if(_isSocketInit)
		{
			if(isAuthentication&&!whileLoginFacebook)
			{
				Socket.RequestGetInfo(onAuthenticationCompleted);
			}
			else
			{
				Socket.Authentication();
			}
		}
		else
		{
			PlayerManager.Init();
			Dravetia.GameCenter.Initialize();
			// Subscribed only on the first call, so achievements aren't forwarded twice after
			// repeated Init calls.
			Dravetia.GameCenter.onAchievementCompleted+=OnAchievementCompleted;
			
			InitSocketConnection();
			_isSocketInit=true;
			
			if(PlayerManager.identifierType==IdentifierType.Facebook)
			{
				FB.Init(OnInitFacebookCompleted, null, null);
			}
			else
			{
				Socket.Authentication();
			}
		}
	}
	
	/// <summary>
	/// Adds the component to a new GameObject named "Socket"; server coroutines are started on that
	/// component.
	/// </summary>
	private static void InitSocketConnection () {
		GameObject socketObject=new GameObject();
		socketObject.name="Socket";
		socketObject.AddComponent<SocketConnection>();
		socketConnection=socketObject.GetComponent<SocketConnection>();
	}
	
	/// <summary>
	/// Both FB.Init callbacks set the same flag; they differ only in whether Authentication or
	/// LoginFacebook continues afterwards.
	/// </summary>
	private static void OnInitFacebookCompleted () {
		isFacebookInit=true;
		Socket.Authentication();
	}
	
	private static void OnInitFacebookCompletedThenLoginFacebook () {
		isFacebookInit=true;
		LoginFacebook();
	}
	
	/// <summary>
	/// Non-Facebook players are marked authenticated without any network call, and their info comes
	/// from StandaloneManager. Facebook players may pass through FB.Init, which re-enters here.
	/// They then either skip the dialog when already logged in or open it through LoginFacebook.
	/// </summary>
	public static void Authentication () {
		if(!whileLoginFacebook)
		{
			Debug.Log("Authentication to Server");
			if(PlayerManager.identifierType==IdentifierType.Facebook)
			{
				if(!isFacebookInit)
				{
					FB.Init(OnInitFacebookCompleted, null, null);
				}
				else if(FB.IsLoggedIn)
				{
					OnLoginFacebookCompleted(null);
				}
				else
				{
					Socket.LoginFacebook();
				}
			}
			else
			{
				OnAuthenticationCompleted();
			}
		}
	}
	
	/// <summary>
	/// Marks authentication done and hands the getInfo reply to the callback given to Init.
	/// </summary>
	private static void OnAuthenticationCompleted () {
		Debug.Log("Authentication to Server Successful");
		isAuthentication=true;
		RequestGetInfo(_onAuthenticationCompleted);
	}
	
	/// <summary>
	/// Leaves isAuthentication unchanged and reports Cancel with an empty JSON object.
	/// </summary>
	private static void OnAuthenticationFailed () {
		_onAuthenticationCompleted(ConnectionStatus.Cancel,"{}");
	}
	
	/// <summary>
	/// Can be called directly to connect. If the SDK isn't initialised, it initialises it first and
	/// comes back here through OnInitFacebookCompletedThenLoginFacebook.
	/// </summary>
	public static void LoginFacebook () {
		if(!isFacebookInit)
		{
			FB.Init(OnInitFacebookCompletedThenLoginFacebook, null, null);
		}
		else if(FB.IsLoggedIn)
		{
			OnLoginFacebookCompleted(null);
		}
		else
		{
			Debug.Log("Login Facebook..");
			whileLoginFacebook=true;
			FB.Login(facebookPermission,OnLoginFacebookCompleted);
		}
	}
	
	/// <summary>
	/// Does nothing when not logged in. Afterwards Authentication reruns with whatever identifier
	/// type PlayerManager now reports.
	/// </summary>
	public static void LogoutFacebook () {
		if(FB.IsLoggedIn)
		{
			FB.Logout();
			Debug.Log("Logout Facebook Successful");
			PlayerPrefs.SetString("isConnected","False");
			Socket.Authentication();
		}
	}
	
	/// <summary>
	/// The result argument is ignored; FB.IsLoggedIn alone decides, which is why other methods pass
	/// null here. On success it starts the chain: publish install, then name, then app-using
	/// friends, then server registration, then getInfo.
	/// </summary>
	private static void OnLoginFacebookCompleted (FBResult result) {
		if(FB.IsLoggedIn)
		{
			PlayerPrefs.SetString("isConnected","True");
			Debug.Log("Login Facebook Completed");
			
			Debug.Log("Request Publish Install");
			FB.PublishInstall(OnPublishInstallCompleted);
		}
		else
		{
			// Cleared here on failure, but on success only after the publish install answers.
			whileLoginFacebook=false;
			OnAuthenticationFailed();
		}
	}
	
	private static void OnPublishInstallCompleted (FBResult respond) {
		Debug.Log("Publish Install Completed : "+respond.Text);
		whileLoginFacebook=false;
		GetFacebookName();
	}
	
	private static void GetFacebookName () {
		// Asks the Graph API only for the id and name of the logged-in user.
		FB.API("/"+FB.UserId+"?fields=id,name",HttpMethod.GET,OnGetFacebookNameCompleted);
	}
	
	private static void OnGetFacebookNameCompleted (FBResult respond) {
		// The reply must contain "name"; the next step, the friends query, runs only after this.
		IDictionary respondData=(IDictionary)Json.jsonDecode(respond.Text);
		facebookUsername=respondData["name"].ToString();
		Debug.Log("Welcome Back, "+facebookUsername);
		GetPlayedFriendList();
	}
	
	private static void GetPlayedFriendList () {
		// FQL query selecting the ids of the player's friends who are app users.
		string query = "SELECT+uid+FROM+user+WHERE+uid+IN+(SELECT+uid2+FROM+friend+WHERE+uid1=me())+AND+is_app_user";
		FB.API("/fql?q="+query,HttpMethod.GET,OnGetPlayedFriendListCompleted);
	}
	
	/// <summary>
	/// Builds scoreboardList from the returned uids and then appends the player's own id. For
	/// example, friends 111 and 222 with user 999 give "111,222,999", and no friends give "999".
	/// The local variable shadows the static field until the final assignment.
	/// </summary>
	private static void OnGetPlayedFriendListCompleted (FBResult respond) {
		IDictionary respondData=(IDictionary)Json.jsonDecode(respond.Text);
		IList respondDataDetail=(IList)respondData["data"];
		string scoreboardList=string.Empty;
		foreach(IDictionary userdata in respondDataDetail)
		{
			if(scoreboardList!=string.Empty)
			{
				scoreboardList+=",";
			}
			scoreboardList+=userdata["uid"].ToString();
		}
		if(scoreboardList!=string.Empty)
		{
			scoreboardList+=",";
		}
		scoreboardList+=FB.UserId;
		Socket.scoreboardList=scoreboardList;
		
		// The friend list request and the registration start together, so friendList may still be
		// null when authentication completes.
		GetFriendList();
		RegisUserToServer();
	}
	
	private static void RegisUserToServer () {
		RequestRegisUser(new SocketCallback (OnRegisUserToServerCompleted));
	}
	
	/// <summary>
	/// A failed registration restarts from Authentication. Because Facebook is still logged in,
	/// that goes through publish install, the name and the friend queries again.
	/// </summary>
	private static void OnRegisUserToServerCompleted (ConnectionStatus status, string respond) {
		if(status==ConnectionStatus.Success)
		{
			OnAuthenticationCompleted();
		}
		else
		{
			Debug.LogError("Authentication Failed With Regis User Service : "+respond);
			Authentication();
		}
	}
	
	private static void GetFriendList () {
		// Uses PlayerManager.identifierID, while the name and friend queries use FB.UserId.
		FB.API("/"+PlayerManager.identifierID+"/friends",HttpMethod.GET,OnGetFriendListCompleted);
	}
	
	private static void OnGetFriendListCompleted (FBResult respond) {
		IDictionary respondData=(IDictionary)Json.jsonDecode(respond.Text);
		friendList=(IList)respondData["data"];
	}
	#endregion
	
	public static void OnServerMaintenance (string message) {
		if(onServerMaintenance!=null)
		{
			onServerMaintenance(message);
		}
	}
	
	public static void OnAPIOutOfDate (string message) {
		if(onAPIOutOfDate!=null)
		{
			onAPIOutOfDate(message);
		}
	}
	
	/// <summary>
	/// Returns the MD5 of the ASCII bytes of text plus secretKey as 32 lowercase hex characters.
	/// Every server call passes identifierID plus publicKey. Non-ASCII characters become '?' under
	/// Encoding.ASCII before hashing.
	/// </summary>
	public static string encodeToken (string text) {
		MD5 md5Hasher=new MD5CryptoServiceProvider();
		// The return value is dropped; the same digest is read back from the Hash property.
		md5Hasher.ComputeHash(Encoding.ASCII.GetBytes(text+secretKey));
		byte[] data=md5Hasher.Hash;
		StringBuilder sBuilder=new StringBuilder();
		for(int i=0;i<data.Length;i++)
		{
			sBuilder.Append(data[i].ToString("x2"));
		}
		return sBuilder.ToString();
	}
	
	/// <summary>
	/// A Fisher–Yates shuffle done in place. For three items, position 2 swaps with a random index
	/// in 0..2, then position 1 swaps with one in 0..1. Lists of zero or one item are left as they
	/// are. Each element must be an IDictionary or the cast throws.
	/// </summary>
	public static void Shuffle (ref IList list) {  
		System.Random rng=new System.Random();
		int length=list.Count;
		while(length>1)
		{  
			length--;
			int k=rng.Next(length+1);
			IDictionary value=(IDictionary)list[k];
			list[k]=list[length];
			list[length]=value;
		}
	}

	/// <summary>
	/// Joins the "to" array of an app request dialog reply with commas: ["1","2"] gives "1,2". A
	/// reply without "to", such as a cancelled dialog, gives an empty string, which callers treat
	/// as Cancel.
	/// </summary>
	public static string getRequestReciever (string respond) {
		string recieverList=string.Empty;
		IDictionary respondData=(IDictionary)Json.jsonDecode(respond);
		if(respondData["to"]!=null)
		{
			IList tolist=(IList)respondData["to"];
			foreach(string reciever in tolist)
			{
				if(recieverList!=string.Empty)
				{
					recieverList+=",";
				}
				recieverList+=reciever;
			}
		}
		return recieverList;
	}
	
	#region Facebook Function
	/// <summary>
	/// Posts a feed story whose link and "Play Now" action both point to facebookAppPath; reference
	/// is passed through as the story's ref.
	/// </summary>
	public static void ShareToFacebook (string caption, string linkName, string descriptions, string pictureUrl, string reference="") {
		string linkActionName="Play Now";
		FB.Feed(string.Empty,facebookAppPath,linkName,caption,descriptions,pictureUrl,string.Empty,linkActionName,facebookAppPath,reference,null,OnShareFacebookCompleted);
	}
	
	private static void OnShareFacebookCompleted (FBResult result) {
		
	}
	
	/// <summary>
	/// Posts one parameter, named objectName with objectUrl as its value, to /{id}/{action}.
	/// Players who aren't on Facebook get no call and no error.
	/// </summary>
	public static void RequestOpenGraph (string action, string objectName, string objectUrl) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			Dictionary<string, string> newObjectURL=new Dictionary<string, string>();
			newObjectURL.Add (objectName, objectUrl);
			FB.API("/"+PlayerManager.identifierID+"/"+action,HttpMethod.POST,OnRequestOpenGraphCompleted,newObjectURL);
		}
	}
	
	private static void OnRequestOpenGraphCompleted (FBResult respond) {
		Debug.Log("OpenGraph Completed : "+respond.Text);
	}
	
	public static void RequestSendEnergyOpenGraph () {
		Socket.RequestOpenGraph(sendEnergyOpenGraphAction,sendEnergyOpenGraphObjectName,sendEnergyOpenGraphObjectUrl);
	}
	
	public static void RequestLevelUpOpenGraph (int level) {
		Socket.RequestOpenGraph(levelUpOpenGraphAction,levelUpOpenGraphObjectName,levelUpOpenGraphObjectUrl+level.ToString());
	}
	
	public static void RequestWonMedalOpenGraph (int rank) {
		Socket.RequestOpenGraph(wonMedalOpenGraphAction,wonMedalOpenGraphObjectName,wonMedalOpenGraphObjectUrl+rank.ToString());
	}
	
	public static void RequestWonTrophyOpenGraph (int rank) {
		Socket.RequestOpenGraph(wonTrophyOpenGraphAction,wonTrophyOpenGraphObjectName,wonTrophyOpenGraphObjectUrl+rank.ToString());
	}
	
	public static void RequestTriggerPowerupOpenGraph (string powerupName) {
		Socket.RequestOpenGraph(triggerPowerupOpenGraphAction,triggerPowerupOpenGraphObjectName,triggerPowerupOpenGraphObjectUrl+powerupName);
	}
	
	public static void RequestOpenTreasureChestOpenGraph (string treasureChestName) {
		Socket.RequestOpenGraph(openTreasureChestOpenGraphAction,openTreasureChestOpenGraphObjectName,openTreasureChestOpenGraphObjectUrl+treasureChestName);
	}
	
	/// <summary>
	/// Posts the score to the Graph scores edge instead of an Open Graph action, but reuses the
	/// same logging callback.
	/// </summary>
	public static void RequestSendScoreOpenGraph (int score) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			Dictionary<string, string> newObjectURL=new Dictionary<string, string>();
			newObjectURL.Add ("score", score.ToString());
			FB.API("/"+PlayerManager.identifierID+"/scores",HttpMethod.POST,OnRequestOpenGraphCompleted,newObjectURL);
		}
	}
	
	/// <summary>
	/// An id such as "first_win" becomes achievementRootPath + "first_win.php", posted as
	/// "achievement" to the achievements edge.
	/// </summary>
	public static void RequestAchievementOpenGraph (string achievementID) {
		Socket.RequestOpenGraph("achievements","achievement",achievementRootPath+achievementID+".php");
	}
	
	public static void OnFacebookAchievementCompleted (string achievementID) {
		Socket.RequestAchievementOpenGraph(achievementID);
	}
	
	/// <summary>
	/// Subscribed to GameCenter achievements in Init, so every unlocked achievement is also
	/// published for Facebook players.
	/// </summary>
	public static void OnAchievementCompleted (string achievementID) {
		Debug.Log("AchievementCompleted : "+achievementID);
		Socket.OnFacebookAchievementCompleted(achievementID);
	}
	#endregion
	#region StandAlone Function
	/// <summary>
	/// Reads the product id as underscore-separated parts: part 1 is the pack name and part 2 is
	/// diamonds per unit. For example, "pack_small_100" bought twice reports productIdentifier
	/// "small" and amount 200. Fewer than three parts, or a non-numeric part 2, makes this throw
	/// before any callback runs.
	/// </summary>
	private static void OnPaymentSuccessful (string productIdentifier, int quantity) {
		// Decoding "{}" gives an empty dictionary to fill and later re-encode as the payment
		// callback's payload.
		IDictionary param=(IDictionary)Json.jsonDecode("{}");
		param["productIdentifier"]=productIdentifier.Split('_')[1];
		int diamond=int.Parse(productIdentifier.Split('_')[2])*quantity;
		param["amount"]=diamond;
		// Only standalone players get the diamonds credited locally here; Facebook players just
		// get the payload through onPayment.
		if(PlayerManager.identifierType==IdentifierType.Standalone)
		{
			Socket.RequestGetReward(0,0,diamond,null);
		}
		if(onPayment!=null)
		{
			onPayment(ConnectionStatus.Success,Json.jsonEncode(param));
		}
		Dravetia.LumosAnalytic.SendEvent("Shop",productIdentifier);
		// Closes any pending PlayHaven purchase as bought after the payment callback has run.
		OnPlayHavenVGPCompleted(PlayHaven.PurchaseResolution.Buy,productIdentifier,quantity);
	}
	
	// A purchase PlayHaven presented reports how it ended, once.
	private static void OnPlayHavenVGPCompleted (PlayHaven.PurchaseResolution status, string productIdentifier, int quantity) {
		if(onPlayHavenVGP!=null)
		{
			// The transaction identifier passed on is always empty.
			onPlayHavenVGP(status,productIdentifier,string.Empty,quantity);
			onPlayHavenVGP=null;
		}
	}
	
	/// <summary>
	/// Stores the completion callback, then raises onPlayHavenPromotion so a subscriber can start
	/// the purchase. The callback fires later from the payment success or cancel handlers.
	/// </summary>
	public static void RequestPlayHavenVGP (string productIdentifier, int quantity, PlayHavenVGP callback) {
		Socket.onPlayHavenVGP=callback;
		if(onPlayHavenPromotion!=null)
		{
			onPlayHavenPromotion(productIdentifier,quantity);
		}
	}
	
	public static void RequestPlayHavenReward (int energy, int coin, int diamond) {
		if(onPlayHavenReward!=null)
		{
			onPlayHavenReward(energy, coin, diamond);
		}
	}
	#endregion
	#region Connection Request
	/// <summary>
	/// Registration is Facebook-only, and a non-Facebook caller gets Error. It sends level,
	/// experience, coins, diamonds and energy read from PlayerPrefs as query parameters.
	/// </summary>
	public static void RequestRegisUser (SocketCallback onRequestCompleted) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			float percent=float.Parse(PlayerPrefs.GetString("percent","0"));
			int level=int.Parse(PlayerPrefs.GetString("level","1"));
			// Experience for the current level is (2×level−1)×expPerGame, and nowExp is that total
			// times the progress percent rounded up over 100. For example, level 3 at 42.5 percent
			// gives 5×expPerGame×43/100.
			float exp=(((level*2)-1)*StandaloneManager.expPerGame);
			float nowExp=(exp*Mathf.Ceil(percent)/100);
			
			// Updates energy before reading "currentenergy", so the stored value reflects time
			// passed. Coin and diamond go out as the raw stored strings.
			StandaloneManager.UpdateEnergy();
			int energy=int.Parse(PlayerPrefs.GetString("currentenergy","5"));
			string publicKey=socketConnection.publicKey;
			// Only userName is escaped; the other values are concatenated into the query as they
			// are.
			string requestUrl=Socket.url+Socket.regisUserPath+"?userId="+PlayerManager.identifierID+"&userName="+Uri.EscapeDataString(Socket.facebookUsername)+"&userLevel="+level.ToString()+"&userExp="+nowExp.ToString()+"&userCoin="+PlayerPrefs.GetString("coin","0")+"&userDiamond="+PlayerPrefs.GetString("diamond","0")+"&userCurrentEnergy="+energy.ToString()+"&publicKey="+publicKey+"&hash="+Socket.encodeToken(PlayerManager.identifierID+publicKey)+"&apiVersion="+Socket.apiVersion;
			WWW www=new WWW(requestUrl);
			socketConnection.StartCoroutine("Connection",new SocketPackage(www,onRequestCompleted));
		}
		else if(onRequestCompleted!=null)
		{
			onRequestCompleted(ConnectionStatus.Error,"Can't regis with null facebook user");
		}
		else
		{
			Debug.LogError("Can't regis with null facebook user");
		}
	}
	
	/// <summary>
	/// Facebook players query the server with their scoreboardList. Other players get
	/// StandaloneManager's info synchronously, before this method returns.
	/// </summary>
	public static void RequestGetInfo (SocketCallback onRequestCompleted = null) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			string publicKey=socketConnection.publicKey;
			string requestUrl=Socket.url+Socket.getInfoPath+"?userId="+PlayerManager.identifierID+"&userName="+Uri.EscapeDataString(Socket.facebookUsername)+"&scoreboardList="+Socket.scoreboardList+"&publicKey="+publicKey+"&hash="+Socket.encodeToken(PlayerManager.identifierID+publicKey)+"&apiVersion="+Socket.apiVersion;
			WWW www=new WWW(requestUrl);
			socketConnection.StartCoroutine("Connection",new SocketPackage(www,onRequestCompleted));
		}
		else if(onRequestCompleted!=null)
		{
			onRequestCompleted(ConnectionStatus.Success,StandaloneManager.GetInfo());
		}
		else
		{
			Debug.Log(ConnectionStatus.Success+" : "+StandaloneManager.GetInfo());
		}
	}
	
	/// <summary>
	/// Pays for a round. The analytics event and one trigger-powerup Open Graph post per booster
	/// follow both branches: a boosterList of "a,b" gives two posts.
	/// </summary>
	public static void RequestPlayGame (int coin, int diamond, string boosterList, bool isPlayBonusPowerup, SocketCallback onRequestCompleted = null) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			string publicKey=socketConnection.publicKey;
			WWWForm form=new WWWForm();
			form.AddField("userId",PlayerManager.identifierID);
			form.AddField("publicKey",publicKey);
			form.AddField("hash",Socket.encodeToken(PlayerManager.identifierID+publicKey));
			form.AddField("paidCoin",coin);
			form.AddField("paidDiamond",diamond);
			form.AddField("boosterList",boosterList);
			if(isPlayBonusPowerup)
			{
				// Added only for bonus-powerup rounds, with the public key as its value.
				form.AddField("playBonusPowerup",publicKey);
			}
			WWW www=new WWW(Socket.url+Socket.playGamePath,form);
			socketConnection.StartCoroutine("Connection",new SocketPackage(www,onRequestCompleted));
		}
		else if(onRequestCompleted!=null)
		{
			onRequestCompleted(ConnectionStatus.Success,StandaloneManager.PlayGame(coin,diamond));
		}
		else
		{
			Debug.Log(ConnectionStatus.Success+" : "+StandaloneManager.PlayGame(coin,diamond));
		}
		Dravetia.LumosAnalytic.SendEvents("Powerups",boosterList);
		if(boosterList!=string.Empty&&boosterList!=null)
		{
			foreach(string booster in boosterList.Split(','))
			{
				RequestTriggerPowerupOpenGraph(booster);
			}
		}
	}
	
	/// <summary>
	/// Standalone players get the values joined with colons, so 1500, 20, 0, 35 becomes
	/// "1500:20:0:35". Both branches also report the score to the GameCenter leaderboard named
	/// "swapcats", which is AppName without spaces and lowercased.
	/// </summary>
	public static void RequestSendScore (int score, int coin, int diamond, int exp, SocketCallback onRequestCompleted = null) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			string publicKey=socketConnection.publicKey;
			WWWForm form=new WWWForm();
			form.AddField("userId",PlayerManager.identifierID);
			form.AddField("publicKey",publicKey);
			form.AddField("hash",Socket.encodeToken(PlayerManager.identifierID+publicKey));
			form.AddField("score",score);
			form.AddField("rewardCoin",coin);
			form.AddField("rewardDiamond",diamond);
			form.AddField("rewardExp",exp);
			form.AddField("scoreboardList",Socket.scoreboardList);
			WWW www=new WWW(Socket.url+Socket.sendScorePath,form);
			socketConnection.StartCoroutine("Connection",new SocketPackage(www,onRequestCompleted));
		}
		else if(onRequestCompleted!=null)
		{
			onRequestCompleted(ConnectionStatus.Success,StandaloneManager.SendScore(score.ToString()+":"+coin.ToString()+":"+diamond.ToString()+":"+exp.ToString()));
		}
		else
		{
			Debug.Log(ConnectionStatus.Success+" : "+StandaloneManager.SendScore(score.ToString()+":"+coin.ToString()+":"+diamond.ToString()+":"+exp.ToString()));
		}
		Dravetia.GameCenter.ReportScore(AppName.Replace(" ","").ToLower(),score);
	}
	
	/// <summary>
	/// Facebook players' pending app requests come from the Graph API, and the call is only made
	/// when a callback is given. Other players get an empty data list.
	/// </summary>
	public static void RequestGetRequestList (SocketCallback onRequestCompleted = null) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			if(onRequestCompleted!=null)
			{
				FB.API("/"+FB.UserId+"/apprequests",HttpMethod.GET,delegate (FBResult respond) {
					IDictionary respondData=(IDictionary)Json.jsonDecode(respond.Text);
					if(SocketConnection.isSuccessful(respondData))
					{
						if(onRequestCompleted!=null)
						{
							onRequestCompleted(ConnectionStatus.Success,respond.Text);
						}
						else
						{
							Debug.Log("Request List : "+ConnectionStatus.Success+", "+respond.Text);
						}
					}
					else if(onRequestCompleted!=null)
					{
						onRequestCompleted(ConnectionStatus.Error,SocketConnection.getErrorMessage(respondData));
					}
				});
			}
		}
		else if(onRequestCompleted!=null)
		{
			string requestList="{\"data\":[]}";
			onRequestCompleted(ConnectionStatus.Success,requestList);
		}
		else
		{
			string requestList="{\"data\":[]}";
			Debug.Log("Request List : "+requestList);
		}
	}
	
	/// <summary>
	/// Publishes the send Open Graph action, then opens the give dialog for the given
	/// comma-separated ids. After the dialog, each chosen recipient gets its own server post
	/// sharing the same callback, so the callback runs once per recipient. Choosing none gives one
	/// Cancel. Non-Facebook callers get no callback.
	/// </summary>
	public static void RequestSendEnergy (string uid, SocketCallback onRequestCompleted) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			RequestSendEnergyOpenGraph();
			Debug.Log("SendEnergy : "+uid);
			string[] recieverIDList=uid.Split(',');
			FB.AppRequest(Socket.sendEnergyRequestMessage,recieverIDList,string.Empty,null,null,"Give",Socket.sendEnergyRequestTitle,delegate (FBResult respond) {
				string[] recieverList=getRequestReciever(respond.Text).Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
				if(recieverList.Length==0&&onRequestCompleted!=null)
				{
					onRequestCompleted(ConnectionStatus.Cancel,string.Empty);
				}
				foreach(string reciever in recieverList)
				{
					WWWForm form=new WWWForm();
					string publicKey=socketConnection.publicKey;
					form.AddField("userId",PlayerManager.identifierID);
					form.AddField("publicKey",publicKey);
					form.AddField("hash",Socket.encodeToken(PlayerManager.identifierID+publicKey));
					form.AddField("reciever",reciever);
					WWW www=new WWW(Socket.url+Socket.sendEnergyPath,form);
					socketConnection.StartCoroutine("Connection",new SocketPackage(www,onRequestCompleted));
				}
			});
			// Logged when the dialog opens, whatever the player then chooses.
			Dravetia.LumosAnalytic.SendEvent("Social","send_energy");
		}
	}
	
	/// <summary>
	/// Passing null recipients lets the player pick friends in the dialog; the overload below
	/// preselects the given ids.
	/// </summary>
	public static void RequestAskForEnergy (SocketCallback onRequestCompleted) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			Debug.Log("AskForEnergy : ");
			RequestOpenGraph(needHeartOpenGraphAction,needHeartOpenGraphObjectName,needHeartOpenGraphObjectUrl);
			FB.AppRequest(Socket.askForEnergyRequestMessage,null,string.Empty,null,null,"Ask",Socket.askForEnergyRequestTitle,delegate (FBResult respond) {
				OnSendRequestCompleted (respond,onRequestCompleted);
			});
		}
	}
	public static void RequestAskForEnergy (string uid, SocketCallback onRequestCompleted) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			Debug.Log("AskForEnergy : "+uid);
			string[] recieverIDList=uid.Split(',');
			RequestOpenGraph(needHeartOpenGraphAction,needHeartOpenGraphObjectName,needHeartOpenGraphObjectUrl);
			FB.AppRequest(Socket.askForEnergyRequestMessage,recieverIDList,string.Empty,null,null,"Ask",Socket.askForEnergyRequestTitle,delegate (FBResult respond) {
				OnSendRequestCompleted (respond,onRequestCompleted);
			});
		}
	}
	
	/// <summary>
	/// The server is told how many requests are redeemed: "r1,r2,r3" gives amount 3. An empty
	/// string still splits into one empty entry, giving 1. The deletes start right after the post
	/// is queued, without waiting for the server's answer.
	/// </summary>
	public static void RequestRedeemEnergy (string requestID, SocketCallback onRequestCompleted) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			string publicKey=socketConnection.publicKey;
			string[] requestIDList=requestID.Split(',');
			WWWForm form=new WWWForm();
			form.AddField("userId",PlayerManager.identifierID);
			form.AddField("publicKey",publicKey);
			form.AddField("hash",Socket.encodeToken(PlayerManager.identifierID+publicKey));
			form.AddField("amount",requestIDList.Length);
			WWW www=new WWW(Socket.url+Socket.redeemEnergyPath,form);
			socketConnection.StartCoroutine("Connection",new SocketPackage(www,onRequestCompleted));
			foreach(string requestId in requestIDList)
			{
				RequestDeleteRequest(requestId);
			}
		}
	}
	
	/// <summary>
	/// Deletes the incoming requests first, then opens the give dialog addressed to their senders.
	/// </summary>
	public static void RequestSendEnergyBack (string uid, string requestID, SocketCallback onRequestCompleted) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			string[] recieverIDList=uid.Split(',');
			string[] recieverRequestList=requestID.Split(',');
			foreach(string req in recieverRequestList)
			{
				RequestDeleteRequest(req);
			}
			FB.AppRequest(Socket.sendEnergyRequestMessage,recieverIDList,string.Empty,null,null,"Give",sendEnergyRequestTitle,delegate (FBResult respond) {
				OnSendRequestCompleted (respond,onRequestCompleted);
			});
		}
	}
	
	/// <summary>
	/// Reports Success with the comma-joined recipients, or Cancel with an empty string when the
	/// dialog returned none.
	/// </summary>
	private static void OnSendRequestCompleted (FBResult respond, SocketCallback onRequestCompleted) {
		string recieverList=getRequestReciever(respond.Text);
		if(onRequestCompleted!=null)
		{
			if(recieverList!=string.Empty)
			{
				onRequestCompleted(ConnectionStatus.Success,recieverList);
			}
			else
			{
				onRequestCompleted(ConnectionStatus.Cancel,recieverList);
			}
		}
		else if(recieverList!=string.Empty)
		{
			Debug.Log("Send Request : "+ConnectionStatus.Success+", "+recieverList);
		}
		else
		{
			Debug.Log("Send Request : "+ConnectionStatus.Cancel+", "+recieverList);
		}
	}
	
	/// <summary>
	/// Uses the request id as the Graph path and raises onDeleteRequest with it whatever the
	/// response says.
	/// </summary>
	private static void RequestDeleteRequest (string req) {
		FB.API(req,HttpMethod.DELETE,delegate (FBResult respond) {
			if(Socket.onDeleteRequest!=null)
			{
				Socket.onDeleteRequest(req);
			}
		});
	}
	
	/// <summary>
	/// Facebook players exchange on the server and others through StandaloneManager; the shop
	/// analytics event records the amount in both cases.
	/// </summary>
	public static void RequestExchangeDiamond (int diamond, SocketCallback onRequestCompleted) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			string publicKey=socketConnection.publicKey;
			WWWForm form=new WWWForm();
			form.AddField("userId",PlayerManager.identifierID);
			form.AddField("publicKey",publicKey);
			form.AddField("hash",Socket.encodeToken(PlayerManager.identifierID+publicKey));
			form.AddField("diamond",diamond);
			WWW www=new WWW(Socket.url+Socket.exchangeDiamondPath,form);
			socketConnection.StartCoroutine("Connection",new SocketPackage(www,onRequestCompleted));
		}
		else if(onRequestCompleted!=null)
		{
			onRequestCompleted(ConnectionStatus.Success,StandaloneManager.ExchangeDiamond(diamond));
		}
		else
		{
			Debug.Log(ConnectionStatus.Success+" : "+StandaloneManager.ExchangeDiamond(diamond));
		}
		Dravetia.LumosAnalytic.SendEvent("Shop","exchangediamond_"+diamond.ToString());
	}
	
	/// <summary>
	/// Same pattern as the exchange: a server post or a local purchase, followed by an analytics
	/// event either way.
	/// </summary>
	public static void RequestBuyEnergy (SocketCallback onRequestCompleted) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			string publicKey=socketConnection.publicKey;
			WWWForm form=new WWWForm();
			form.AddField("userId",PlayerManager.identifierID);
			form.AddField("publicKey",publicKey);
			form.AddField("hash",Socket.encodeToken(PlayerManager.identifierID+publicKey));
			WWW www=new WWW(Socket.url+Socket.buyEnergyPath,form);
			socketConnection.StartCoroutine("Connection",new SocketPackage(www,onRequestCompleted));
		}
		else if(onRequestCompleted!=null)
		{
			onRequestCompleted(ConnectionStatus.Success,StandaloneManager.BuyEnergy());
		}
		else
		{
			Debug.Log(ConnectionStatus.Success+" : "+StandaloneManager.BuyEnergy());
		}
		Dravetia.LumosAnalytic.SendEvent("Shop","energypack");
	}
	
	public static void RequestBuyExtraTime (SocketCallback onRequestCompleted) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			string publicKey=socketConnection.publicKey;
			WWWForm form=new WWWForm();
			form.AddField("userId",PlayerManager.identifierID);
			form.AddField("publicKey",publicKey);
			form.AddField("hash",Socket.encodeToken(PlayerManager.identifierID+publicKey));
			WWW www=new WWW(Socket.url+Socket.buyExtraTimePath,form);
			socketConnection.StartCoroutine("Connection",new SocketPackage(www,onRequestCompleted));
		}
		else if(onRequestCompleted!=null)
		{
			onRequestCompleted(ConnectionStatus.Success,StandaloneManager.BuyExtraTime());
		}
		else
		{
			Debug.Log(ConnectionStatus.Success+" : "+StandaloneManager.BuyExtraTime());
		}
		Dravetia.LumosAnalytic.SendEvent("Powerups","extratime");
	}
	
	/// <summary>
	/// Standalone rewards are passed as "energy:coin:diamond", for example "0:0:200" from a
	/// 200-diamond purchase. With a null callback, the result is only logged.
	/// </summary>
	public static void RequestGetReward (int energy, int coin, int diamond, SocketCallback onRequestCompleted) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			string publicKey=socketConnection.publicKey;
			WWWForm form=new WWWForm();
			form.AddField("userId",PlayerManager.identifierID);
			form.AddField("publicKey",publicKey);
			form.AddField("hash",Socket.encodeToken(PlayerManager.identifierID+publicKey));
			form.AddField("rewardEnergy",energy);
			form.AddField("rewardCoin",coin);
			form.AddField("rewardDiamond",diamond);
			WWW www=new WWW(Socket.url+Socket.getRewardPath,form);
			socketConnection.StartCoroutine("Connection",new SocketPackage(www,onRequestCompleted));
		}
		else if(onRequestCompleted!=null)
		{
			onRequestCompleted(ConnectionStatus.Success,StandaloneManager.GetReward(energy.ToString()+":"+coin.ToString()+":"+diamond.ToString()));
		}
		else
		{
			Debug.Log(ConnectionStatus.Success+" : "+StandaloneManager.GetReward(energy.ToString()+":"+coin.ToString()+":"+diamond.ToString()));
		}
	}
	
	/// <summary>
	/// Facebook-only; WWWForm encodes the user name itself, so it isn't escaped here. Other players
	/// get no callback.
	/// </summary>
	public static void RequestBeatFriend (string friendId, SocketCallback onRequestCompleted) {
		if(PlayerManager.identifierType==IdentifierType.Facebook)
		{
			string publicKey=socketConnection.publicKey;
			WWWForm form=new WWWForm();
			form.AddField("userId",PlayerManager.identifierID);
			form.AddField("userName",Socket.facebookUsername);
			form.AddField("friendId",friendId);
			form.AddField("publicKey",publicKey);
			form.AddField("hash",Socket.encodeToken(PlayerManager.identifierID+publicKey));
			WWW www=new WWW(Socket.url+Socket.beatFriendPath,form);
			socketConnection.StartCoroutine("Connection",new SocketPackage(www,onRequestCompleted));
		}
	}
	#endregion
	#region Open Something Function
	public static void RequestOpenFanPage () {
		Application.OpenURL("fb://profile/"+fanPageID);
	}
	
	/// <summary>
	/// Opens the same store page as RequestOpenAppPage.
	/// </summary>
	public static void RequestOpenReviewsPage () {
		Application.OpenURL("market://details?id="+androidAppStoreID);
	}
	
	public static void RequestOpenFacebookAppCenterPage () {
		Application.OpenURL("https://swapcats.example/redirect_toappcenter.html");
	}
	
	public static void RequestOpenAppPage () {
		Application.OpenURL("market://details?id="+androidAppStoreID);
	}
	
	/// <summary>
	/// Keeps this callback in onPayment for whichever store result arrives.
	/// </summary>
	public static void RequestPayment (string productIdentifier, int quantity, SocketCallback onRequestCompleted) {
		Socket.onPayment=onRequestCompleted;
		// The store answers paid (credit the pack) or not (a cancel, which closes the loading).
		Billing.Store.Purchase(productIdentifier,quantity,OnPaymentSuccessful,OnPaymentCancelled);
	}
	
	/// <summary>
	/// Sends Cancel with an empty payload, then closes any pending PlayHaven purchase as cancelled.
	/// </summary>
	private static void OnPaymentCancelled (string productIdentifier, int quantity) {
		if(onPayment!=null)
		{
			onPayment(ConnectionStatus.Cancel,string.Empty);
		}
		OnPlayHavenVGPCompleted(PlayHaven.PurchaseResolution.Cancel,productIdentifier,quantity);
	}
	
	public static void RequestShareScore (int score) {
		string pictureUrl="https://swapcats.example/og/levelup.png";
		// The "#,###,##0" format groups thousands with the current culture's separator: 1234567
		// becomes "1,234,567" and 0 becomes "0".
		Socket.ShareToFacebook ("High Score!",AppName,"I got new high score "+score.ToString("#,###,##0")+". Let's play Swap Cats now!",pictureUrl);
		Dravetia.LumosAnalytic.SendEvent("Share","share_high_score");
	}
	
	public static void RequestShareLevelup (int level) {
		string reference="share_level_up";
		string pictureUrl="https://swapcats.example/og/levelup.png";
		Socket.ShareToFacebook ("Level Up!",AppName,"I reached level "+level+". Let's play Swap Cats now!",pictureUrl,reference);
		Dravetia.LumosAnalytic.SendEvent("Share","share_level_up");
	}
	
	/// <summary>
	/// Ranks 1 to 3 get named medal captions and images. Any other rank, including 0 or negatives,
	/// gets the generic image and a caption such as "Got 7 Rank in Weekly Tournament".
	/// </summary>
	public static void RequestShareMedal (int rank) {
		string reference="share_medal";
		string pictureUrl="https://swapcats.example/og/weekly_prize/";
		string caption=string.Empty;
		string message=string.Empty;
		if(rank==1)
		{
			caption="Got Gold Medal";
			message="I got gold medal in weekly tournament. Try to beat me on "+AppName;
			pictureUrl+="medal_gold.png";
		}
		else if(rank==2)
		{
			caption="Got Silver Medal";
			message="I got silver medal in weekly tournament. Try to beat me on "+AppName;
			pictureUrl+="medal_silver.png";
		}
		else if(rank==3)
		{
			caption="Got Bronze Medal";
			message="I got bronze medal in weekly tournament. Try to beat me on "+AppName;
			pictureUrl+="medal_bronze.png";
		}
		else
		{
			caption="Got "+rank+" Rank in Weekly Tournament";
			message="I got "+rank+" rank in weekly tournament. Try to beat me on "+AppName;
			pictureUrl+="medal_rank.png";
		}
		Socket.ShareToFacebook (caption,AppName,message,pictureUrl,reference);
		Dravetia.LumosAnalytic.SendEvent("Share","share_medal");
	}
	
	/// <summary>
	/// Mirrors RequestShareMedal for the world tournament, using trophy captions and images.
	/// </summary>
	public static void RequestShareTrophy (int rank) {
		string reference="share_trophy";
		string pictureUrl="https://swapcats.example/og/weekly_prize/";
		string caption=string.Empty;
		string message=string.Empty;
		if(rank==1)
		{
			caption="Got Gold Trophy";
			message="I got gold trophy in world tournament. Try to beat me on "+AppName;
			pictureUrl+="trophy_gold.png";
		}
		else if(rank==2)
		{
			caption="Got Silver Trophy";
			message="I got silver trophy in world tournament. Try to beat me on "+AppName;
			pictureUrl+="trophy_silver.png";
		}
		else if(rank==3)
		{
			caption="Got Bronze Trophy";
			message="I got bronze trophy in world tournament. Try to beat me on "+AppName;
			pictureUrl+="trophy_bronze.png";
		}
		else
		{
			caption="Got "+rank+" Rank in World Tournament";
			message="I got "+rank+" rank in world tournament. Try to beat me on "+AppName;
			pictureUrl+="trophy_rank.png";
		}
		Socket.ShareToFacebook (caption,AppName,message,pictureUrl,reference);
		Dravetia.LumosAnalytic.SendEvent("Share","share_trophy");
	}
	#endregion
}
