using System;
using UnityEngine;

/// <summary>
/// The game scene: every object the scripts find by name, the components each carries, the inspector
/// references and values their code reads, the buttons and the prefabs. Art is blank; no layout beyond what
/// a job reads. The board and round parts are in MainScene.Board.cs, the tutorial in MainScene.Tutorial.cs.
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

	public void Build() {
		b = new SceneBuilder();
		// GemStatic copies the references into statics in its Start, which must run before anything uses them.
		GemStatic gemStatic = SceneBuilder.Add<GemStatic>(b.Root("GemStatic"));

		cameraObj = b.Root("Main Camera");
		Camera camera = SceneBuilder.Add<Camera>(cameraObj);
		camera.orthographic = true;
		camera.orthographicSize = Scenes.ScreenHeight / 2f;
		cameraObj.transform.position = new Vector3(0, 0, -100);

		ui = b.Root(Scenes.UiRootName);
		SceneBuilder.Add<UIRoot>(ui);

		gameControllerObj = b.Root("GameController");
		gc = SceneBuilder.Add<GameController>(gameControllerObj);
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
		boardPanel.transform.localPosition = new Vector3(0, -2500, 0);
		board = SceneBuilder.Child(boardPanel, "Board");
		player = SceneBuilder.Child(boardPanel, "Player");

		BuildPanels();
		BuildLaunch();
		BuildBoard();
		BuildTutorial();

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
		GameObject diamondShop = Panel("diamondShopAndroidPanel", slide, typeof(DiamondShopController));
		gc.diamondShopPanel = diamondShop;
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
		foreach (AnimationPanel panel in ui.GetComponentsInChildren<AnimationPanel>(true)) {
			panel.isShow = false;
			panel.hideY = 1500;
		}
	}

	/// <summary>What the launch shows: loading, the start screen, the stat bar and the menu.</summary>
	void BuildLaunch() {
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
		for (int i = 1; i <= 5; i++) {
			GameObject heart = SceneBuilder.Child(stat, "heart1_" + i);
			SceneBuilder.Add<HeartNode>(heart);
			SceneBuilder.Set(hearts, "heart1_" + i, heart);
		}
		hearts.heartLabel1 = SceneBuilder.Label(stat, "heartLabel1").gameObject;
		hearts.heartTimer1 = SceneBuilder.Label(stat, "heartTimer1").gameObject;
		foreach (Type shop in new[] { typeof(OpenHeartShop), typeof(OpenCoinShop), typeof(OpenDiamondShop) }) {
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
		gc.rewardButton = SceneBuilder.Child(menu, "RewardButton");
		SceneBuilder.Add<RewardButtonController>(gc.rewardButton);
	}
}
