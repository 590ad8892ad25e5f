using UnityEngine;

/// <summary>
/// Facebook mode: the login banner row that ends the friends' ranking offline, the weekly rank popups' labels,
/// the invite popup, the mailbox (its rows, Accept All, the mail count badges) and the ask-for-hearts buttons.
/// The data come from the Facebook stand-in and the game server stand-in.
/// </summary>
public partial class MainScene {

	void BuildFacebook() {
		// The banner row offline: its button logs in.
		GameObject banner = (GameObject)Resources.Load("Score/ZZZZZloginFacebook");
		GameObject bannerButton = SceneBuilder.Button(banner, "LoginFacebookButton");
		SceneBuilder.Add<LoginFacebookButton>(bannerButton);
		SceneBuilder.Label(bannerButton, "Label", "Log in with Facebook");

		// The weekly countdown, shown under the rankings.
		GameObject leaderboard = gc.menuPanel.transform.Find("Leaderboard").gameObject;
		ServerTimer timer = gameControllerObj.GetComponent<ServerRequest>().weekTime.GetComponent<ServerTimer>();
		timer.dayObject = SceneBuilder.Label(leaderboard, "dayObject").gameObject;
		timer.hourObject = SceneBuilder.Label(leaderboard, "hourObject").gameObject;
		timer.minObject = SceneBuilder.Label(leaderboard, "minObject").gameObject;

		// The daily reward popup: the day given is lit; last week's rank popups: a medal or the rank.
		DailyRewardController reward = gc.dailyRewardPanel.GetComponent<DailyRewardController>();
		for (int day = 1; day <= 4; day++) {
			RewardNode node = SceneBuilder.Add<RewardNode>(SceneBuilder.Child(gc.dailyRewardPanel, "day" + day));
			node.reward_on = SceneBuilder.Label(node.gameObject, "reward_on", "day " + day).gameObject;
			node.reward_off = SceneBuilder.Child(node.gameObject, "reward_off");
			SceneBuilder.Set(reward, "day" + day, node.gameObject);
		}
		foreach (GameObject panel in new[] { gc.weeklyFriendPanel, gc.weeklyGlobalPanel }) {
			ShowRank rank = panel.GetComponent<ShowRank>();
			rank.button = SceneBuilder.Button(panel, "closeButton");
			SceneBuilder.Add<ClickCallBack>(rank.button);
			rank.goldRank = SceneBuilder.Label(panel, "goldRank", "gold").gameObject;
			rank.silverRank = SceneBuilder.Label(panel, "silverRank", "silver").gameObject;
			rank.bronzeRank = SceneBuilder.Label(panel, "bronzeRank", "bronze").gameObject;
			rank.normalRank = SceneBuilder.Child(panel, "normalRank");
			rank.rankResult = SceneBuilder.Label(rank.normalRank, "rankResult").gameObject;
		}

		// The invitation popup after a daily reward: a row per friend with a tick box; send or skip.
		GameObject invite = b.Prefab("InviteFriend", "InviteFriend/InviteFriend");
		SceneBuilder.Label(invite, "NameLabel");
		SceneBuilder.Add<UICheckbox>(SceneBuilder.Button(invite, "Checkbox"));
		SceneBuilder.Set(SceneBuilder.Add<SendInviteButton>(SceneBuilder.Button(gc.inviteFriendPanel, "SendInviteButton")), "inviteFriendController", gc.inviteFriendPanel);
		SceneBuilder.Button(gc.inviteFriendPanel, "SkipInviteButton", gc.inviteFriendPanel, "SkipInvite");

		// The error panel: the message and one button (the server's maintenance and out-of-date errors open a page).
		ErrorController error = gc.errorPanel.GetComponent<ErrorController>();
		error.errorResult = SceneBuilder.Label(gc.errorPanel, "errorResult").gameObject;
		error.errorButton = SceneBuilder.Button(gc.errorPanel, "errorButton");
		ErrorButton errorButton = SceneBuilder.Add<ErrorButton>(error.errorButton);
		errorButton.errorPanel = gc.errorPanel;
		errorButton.errorButtonLabel = SceneBuilder.Label(error.errorButton, "Label").gameObject;

		BuildMail();
	}

	/// <summary>
	/// The mailbox (a row per request: accept a heart or send one back; Accept All; close), the mail count
	/// on the menu's mail button and in the power-up shop, and the ask-for-hearts buttons.
	/// </summary>
	void BuildMail() {
		MailRequest mail = gameControllerObj.GetComponent<MailRequest>();
		MailController box = gc.mailPanel.GetComponent<MailController>();
		mail.mailController = gc.mailPanel;
		box.mailListPanel = SceneBuilder.Add<UIPanel>(SceneBuilder.Child(gc.mailPanel, "mailListPanel")).gameObject;
		mail.mailListGrid = box.mailListGrid = SceneBuilder.Add<UIGrid>(SceneBuilder.Child(box.mailListPanel, "mailListGrid")).gameObject;
		mail.mailNumLabel = box.mailNumLabel = SceneBuilder.Label(gc.mailPanel, "mailNumLabel").gameObject;
		SceneBuilder.Button(gc.mailPanel, "AcceptAllButton", gameControllerObj, "AcceptAll");
		SceneBuilder.Add<CloseShowMenu>(SceneBuilder.Button(gc.mailPanel, "closeButton"));
		MailRow(b.Prefab("GetHeartMailObject", "Mail/GetHeartMailObject"), "RedeemButton", typeof(RedeemButton), "Accept");
		MailRow(b.Prefab("SendBackMailObject", "Mail/SendBackMailObject"), "SendBackButton", typeof(SendBackButton), "Send");

		GameObject mailButton = gc.menuPanel.transform.Find("MailButton").gameObject;
		mail.mailNumMenu = SceneBuilder.Child(mailButton, "mailNumMenu");
		mail.mailNumMenuLabel = SceneBuilder.Label(mail.mailNumMenu, "mailNumMenuLabel").gameObject;
		mail.mailNumPowerUp = SceneBuilder.Child(gc.powerUpPanel, "mailNumPowerUp");
		mail.mailNumPowerUpLabel = SceneBuilder.Label(mail.mailNumPowerUp, "mailNumPowerUpLabel").gameObject;

		// Asking friends for hearts: in the heart shop, and on the friends' ranking's free-lives row.
		foreach (GameObject parent in new[] { gc.heartShopPanel, (GameObject)Resources.Load("Score/FreeLiveObject") }) {
			GameObject ask = SceneBuilder.Button(parent, "AskHeartButton");
			SceneBuilder.Add<AskHeartButton>(ask);
			SceneBuilder.Label(ask, "Label", "Ask friends for hearts");
		}
	}

	/// <summary>A mail row: what RedeemMail and SendBackMail find in it.</summary>
	static void MailRow(GameObject row, string buttonName, System.Type buttonScript, string buttonText) {
		SceneBuilder.Label(row, "NameLabel");
		SceneBuilder.Label(row, "MessageLabel");
		GameObject button = SceneBuilder.Button(row, buttonName);
		SceneBuilder.Add<UIButton>(button);
		SceneBuilder.Add<UIImageButton>(button);
		SceneBuilder.Add(button, buttonScript);
		SceneBuilder.Label(button, "Label", buttonText);
		GameObject picture = SceneBuilder.Child(row, "Picture");
		SceneBuilder.Add<UITexture>(picture);
		SceneBuilder.Add<FacebookImageController>(picture);
	}
}
