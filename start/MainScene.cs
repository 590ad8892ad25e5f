using System;
using UnityEngine;

/// <summary>
/// The game scene: every object the scripts find by name, the components each carries, the inspector
/// references and values their code reads, the buttons and the prefabs. Art is blank; no layout beyond what
/// the scripts read. The board and round parts are in MainScene.Board.cs, the tutorial in MainScene.Tutorial.cs.
/// </summary>
public partial class MainScene {

	SceneBuilder b;
	GameObject ui;
	GameObject gameControllerObj;
	GameController gc;
	GameObject cameraObj;
	GameObject soundObj;
	GameObject boardPanel;
	GameObject board;
	GameObject player;

	/// <summary>
	/// The order matters. gc must exist before any Panel call. BuildPanels assigns the gc panel
	/// fields that later Build steps read, such as gc.menuPanel and gc.heartShopPanel.
	/// </summary>
	public void Build() {
		b = new SceneBuilder();
		// GemStatic copies the references into statics in its Start, which must run before anything uses them.
		GemStatic gemStatic = SceneBuilder.Add<GemStatic>(b.Root("GemStatic"));

		cameraObj = b.Root("Main Camera");
		Camera camera = SceneBuilder.Add<Camera>(cameraObj);
		camera.orthographic = true;
		// An orthographic size of half the screen height shows ScreenHeight world units
		// vertically. At 960 pixels that is 480, one unit a pixel.
		camera.orthographicSize = Scenes.ScreenHeight / 2f;
		// The camera is pulled back along z so the objects at z 0 lie in front of it.
		cameraObj.transform.position = new Vector3(0, 0, -100);

		ui = b.Root(Scenes.UiRootName);
		SceneBuilder.Add<UIRoot>(ui);

		gameControllerObj = b.Root("GameController");
		gc = SceneBuilder.Add<GameController>(gameControllerObj);
		// BuildLaunch and BuildShops fetch these components with GetComponent, so they must all be
		// added here first.
		foreach (Type type in new[] { typeof(PowerUpController), typeof(ServerRequest), typeof(PlayerProfile), typeof(HeartController), typeof(PlayController), typeof(ResultController), typeof(ShareController), typeof(MailRequest) }) {
			SceneBuilder.Add(gameControllerObj, type);
		}

		soundObj = b.Root("SoundController");
		SceneBuilder.Add<SoundController>(soundObj);
		GameObject sound = b.Prefab("Sound");
		SceneBuilder.Add<AudioSource>(sound);
		SceneBuilder.Add<SelfDestroy>(sound);
		SceneBuilder.Set(soundObj.GetComponent<SoundController>(), "Sound", sound);

		boardPanel = b.Root("BoardPanel");
		// The board starts far below the screen. Runner.Show counts the board as shown only above
		// y -1000.
		boardPanel.transform.localPosition = new Vector3(0, -2500, 0);
		board = SceneBuilder.Child(boardPanel, "Board");
		player = SceneBuilder.Child(boardPanel, "Player");

		BuildPanels();
		BuildLaunch();
		BuildBoard();
		BuildTutorial();
		BuildServices();
		BuildShops();
		BuildOptions();
		BuildFacebook();
		BuildResult();
		BuildShare();

		// These come after all the Build steps, because gc.pausePanel and gc.freePowerUpPanel are
		// only set by Panel.
		SceneBuilder.Set(gemStatic, "boardPublic", board);
		SceneBuilder.Set(gemStatic, "playerObjPublic", player);
		SceneBuilder.Set(gemStatic, "pausePublic", gc.pausePanel);
		SceneBuilder.Set(gemStatic, "gameControllerObjPublic", gameControllerObj);
		SceneBuilder.Set(gemStatic, "soundControllerObjPublic", soundObj);
		SceneBuilder.Set(gemStatic, "freePowerUpControllerObjPublic", gc.freePowerUpPanel);

		b.Fill();
		b.Activate();
	}

	/// <summary>A panel of GameController's: a hidden child of the UI root, named after the field.</summary>
	GameObject Panel(string field, params Type[] components) {
		GameObject panel = SceneBuilder.Child(ui, field, false);
		// The field name is the GameController field it fills, so it must match that field
		// exactly.
		SceneBuilder.Set(gc, field, panel);
		foreach (Type type in components) {
			SceneBuilder.Add(panel, type);
		}
		return panel;
	}

	void BuildPanels() {
		Type slide = typeof(AnimationPanel);
		Panel("backgroundPanel");
		Panel("boardPlayPanel");
		Panel("coinShopPanel", slide, typeof(CoinShopController));
		Panel("dailyRewardPanel", slide, typeof(DailyRewardController));
		// Panel fills the field diamondShopAndroidPanel. BuildShops reads gc.diamondShopPanel, so
		// that field is set to the same panel here.
		gc.diamondShopPanel = Panel("diamondShopAndroidPanel", slide, typeof(DiamondShopController));
		GameObject error = Panel("errorPanel", typeof(ErrorController));
		SceneBuilder.Set(error.GetComponent<ErrorController>(), "errorPanel", error);
		Panel("extraTimePanel", slide);
		Panel("extraTimeFriendPanel", slide);
		Panel("facebookLikePanel", slide, typeof(FacebookLikeController));
		Panel("freePowerUpPanel", slide, typeof(FreePowerUpController));
		Panel("heartShopPanel", slide, typeof(HeartShopController));
		Panel("highScorePanel", slide, typeof(ShowHighScore));
		Panel("inviteFriendPanel", slide, typeof(InviteFriendController));
		Panel("levelUpPanel", slide, typeof(ShowLevelUp));
		Panel("loadingMiniPanel");
		Panel("loadPlayGamePanel");
		SceneBuilder.Label(gc.loadPlayGamePanel, "TipLabel");
		Panel("loginPanel", slide, typeof(LoginController));
		Panel("mailPanel", slide, typeof(MailController));
		Panel("bgButtonPanel");
		Panel("menuPanel", slide);
		Panel("optionPanel", slide, typeof(OptionController));
		Panel("pausePanel", slide, typeof(PauseGame));
		Panel("powerUpPanel", slide);
		Panel("resultPanel", slide, typeof(ShowResult));
		Panel("reviewPanel", slide, typeof(ReviewController));
		Panel("rewardPanel", slide);
		Panel("statPanel", slide);
		Panel("tutorialBackPanel");
		Panel("videoAskPanel", slide);
		Panel("weeklyFriendPanel", slide, typeof(ShowRank));
		Panel("weeklyGlobalPanel", slide, typeof(ShowRank));
		// Inactive children are included because every panel here is created hidden.
		// Runner.SlidOut compares a panel's position with hideX and hideY.
		foreach (AnimationPanel panel in ui.GetComponentsInChildren<AnimationPanel>(true)) {
			panel.isShow = false;
			panel.hideY = 1500;
		}
	}

	/// <summary>What the launch shows: loading, the start screen, the stat bar and the menu.</summary>
	void BuildLaunch() {
		// The loading panel is made here, not in BuildPanels. It has to exist before
		// serverRequest.loadPanel reads gc.loadingPanel below.
		GameObject loading = Panel("loadingPanel");
		gc.debugLabel = SceneBuilder.Label(loading, "debugLabel").gameObject;

		GameObject start = Panel("startPanel", typeof(StartController));
		SceneBuilder.Button(start, "StartButton", start, "CloseStart");

		ServerRequest serverRequest = gameControllerObj.GetComponent<ServerRequest>();
		gc.serverRequest = serverRequest;
		serverRequest.gameMenuPanel = gc.menuPanel;
		serverRequest.loadPanel = gc.loadingPanel;

		// The stat bar: level, coins, diamonds and hearts.
		GameObject stat = gc.statPanel;
		PlayerProfile profile = gameControllerObj.GetComponent<PlayerProfile>();
		profile.lvLabel = SceneBuilder.Label(stat, "lvLabel").gameObject;
		profile.lvProgressLabel = SceneBuilder.Label(stat, "lvProgressLabel").gameObject;
		profile.lvProgress = SceneBuilder.Child(stat, "lvProgress");
		SceneBuilder.Add<UISlider>(profile.lvProgress);
		profile.coinLabel = SceneBuilder.Add<NumberLabel>(SceneBuilder.Child(stat, "coinLabel")).gameObject;
		profile.diamondLabel = SceneBuilder.Add<NumberLabel>(SceneBuilder.Child(stat, "diamondLabel")).gameObject;
		HeartController hearts = gameControllerObj.GetComponent<HeartController>();
		// This creates five hearts, heart1_1 to heart1_5, which Runner.Show counts by their
		// heart_on objects.
		for (int i = 1; i <= 5; i++) {
			SceneBuilder.Set(hearts, "heart1_" + i, SceneBuilder.Add<HeartNode>(SceneBuilder.Child(stat, "heart1_" + i)).gameObject);
		}
		hearts.heartLabel1 = SceneBuilder.Label(stat, "heartLabel1").gameObject;
		hearts.heartTimer1 = SceneBuilder.Label(stat, "heartTimer1").gameObject;
		foreach (Type shop in new[] { typeof(OpenHeartShop), typeof(OpenCoinShop), typeof(OpenDiamondShop) }) {
			// The button is named after the script, for example "OpenHeartShopButton".
			SceneBuilder.Add(SceneBuilder.Button(stat, shop.Name + "Button"), shop);
		}

		// The menu: play, options, mail, how to play.
		GameObject menu = gc.menuPanel;
		hearts.playButton = SceneBuilder.Button(menu, "PlayButton");
		SceneBuilder.Add<PlayGame>(hearts.playButton);
		SceneBuilder.Add<UIButton>(hearts.playButton);
		SceneBuilder.Add<OpenOption>(SceneBuilder.Button(menu, "OptionButton"));
		SceneBuilder.Add<OpenMailBox>(SceneBuilder.Button(menu, "MailButton"));
		SceneBuilder.Add<HowToPlayButton>(SceneBuilder.Button(menu, "HowToPlayButton"));
		gc.rewardButton = SceneBuilder.Button(menu, "RewardButton");
		SceneBuilder.Add<RewardButtonController>(gc.rewardButton);

		// The rankings: friends' and global lists with their tabs and the weekly countdown.
		LeaderboardController board = SceneBuilder.Add<LeaderboardController>(SceneBuilder.Child(menu, "Leaderboard"));
		board.friendList = SceneBuilder.Child(board.gameObject, "friendList");
		board.globalList = SceneBuilder.Child(board.gameObject, "globalList");
		serverRequest.friendListController = SceneBuilder.Add<FriendListController>(board.friendList).gameObject;
		serverRequest.globalListController = SceneBuilder.Add<GlobalListController>(board.globalList).gameObject;
		// Both tabs write the one heading of the leaderboard.
		GameObject heading = SceneBuilder.Label(board.gameObject, "tournamentLabel").gameObject;
		board.friendButton = Tab(board.gameObject, "FriendTab", typeof(UpdateFriendScore), heading);
		board.globalButton = Tab(board.gameObject, "GlobalTab", typeof(UpdateGlobalScore), heading);
		// The countdown runs from the first frame, so it sits on an object that is always active.
		board.serverTimer = serverRequest.weekTime = SceneBuilder.Add<ServerTimer>(SceneBuilder.Child(gameControllerObj, "weekTime")).gameObject;
		foreach (string path in new[] { "Score/ScoreObject", "Score/GlobalScoreObject", "Score/ChallengeScoreObject" }) {
			// Substring(6) drops "Score/", so "Score/ScoreObject" is named "ScoreObject".
			ScoreRow(b.Prefab(path.Substring(6), path));
		}
		foreach (string path in new[] { "Score/FreeLiveObject", "Score/InviteFriendObject", "Score/ZZZZZloginFacebook" }) {
			b.Prefab(path.Substring(6), path);
		}
	}

	/// <summary>The ad placements, the ad and rewarded-video timers.</summary>
	void BuildServices() {
		GameObject playHaven = b.Root("PlayHavenRequest");
		SceneBuilder.Add<PlayHavenRequest>(playHaven);
		// GameController marks the two after-round placements as full-screen ads before it requests them.
		foreach (string placement in new[] { "game_complete", "more_games", "daily_promotion" }) {
			PlayHaven.PlayHavenContentRequester requester = SceneBuilder.Add<PlayHaven.PlayHavenContentRequester>(SceneBuilder.Child(playHaven, placement));
			requester.placement = placement;
			requester.interstitial = placement != "daily_promotion";
		}
		SceneBuilder.Add<Dravetia.PlayHavenAdsManager>(b.Root("PlayHavenAdsManager")).setPeriod = 300;
		VungleDravetiaManager vungle = SceneBuilder.Add<VungleDravetiaManager>(b.Root("VungleDravetiaManager"));
		vungle.androidAppId = "android-app";
		vungle.setPeriod = 600;
		BuildAds();
	}

	GameObject Tab(GameObject parent, string name, Type script, GameObject heading) {
		GameObject tab = SceneBuilder.Button(parent, name);
		SceneBuilder.Add<UIButton>(tab);
		Component update = SceneBuilder.Add(tab, script);
		SceneBuilder.Set(update, "leaderboardController", parent);
		SceneBuilder.Set(update, "tournamentLabel", heading);
		// The label text follows the tab's name: FriendTab shows "Friends", any other name
		// "Global".
		SceneBuilder.Label(tab, "Label", name == "FriendTab" ? "Friends" : "Global");
		SceneBuilder.Child(tab, "Background");
		return tab;
	}

	/// <summary>A ranking row: what Score and its subclasses find in it.</summary>
	static void ScoreRow(GameObject row) {
		foreach (string label in new[] { "NameLabel", "ScorePointLabel", "RankLabel" }) {
			SceneBuilder.Label(row, label);
		}
		GameObject picture = SceneBuilder.Child(row, "Picture");
		SceneBuilder.Add<UITexture>(picture);
		SceneBuilder.Add<FacebookImageController>(picture);
		GameObject send = SceneBuilder.Button(row, "SendHeartButton");
		SceneBuilder.Add<UIImageButton>(send);
		SceneBuilder.Add<SendHeartButton>(send);
		foreach (string part in new[] { "Background", "BackgroundMe", "Rank1", "Rank2", "Rank3" }) {
			SceneBuilder.Child(row, part);
		}
	}
}
