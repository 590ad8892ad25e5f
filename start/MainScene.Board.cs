using UnityEngine;

/// <summary>
/// The round: the power-up shop, the board with its claws, the hand cat, the play panel (score, timer,
/// combo, fever, Ready/Go, pause button, friends' ladder, Auto-Play), the pause panel and the prefabs a round
/// uses (cat, block, spawner, heart, banners, coin).
/// </summary>
public partial class MainScene {

	/// <summary>World units between cells; the cat's collider covers one cell.</summary>
	const float Cell = 80f;

	void BuildBoard() {
		SceneBuilder.Add<BoardController>(board);
		SceneBuilder.Add<GemDestroyer>(board);
		SceneBuilder.Add<GameTimer>(board);
		SceneBuilder.Add<FrenzyTimer>(board);
		SceneBuilder.Add<ComboTimer>(board);
		SceneBuilder.Add<Player>(player);
		SceneBuilder.Add<HintTimer>(player);
		SceneBuilder.Add<ReadyPage>(player);
		gc.boardPanel = boardPanel;

		// Row 0 sits one cell below the board's origin, column 0 at it; the 7x7 grid is centred on screen,
		// the cats nearer the camera than the UI, the hand cat below the grid.
		board.transform.localPosition = new Vector3(-3 * Cell, 4 * Cell, -10);
		player.transform.localPosition = new Vector3(0, -5 * Cell, -10);
		BoardController boardController = board.GetComponent<BoardController>();
		boardController.marginX = Cell;
		boardController.marginY = Cell;
		for (int i = 0; i < 7; i++) {
			SceneBuilder.Set(boardController, "claw_c" + i, Claw("Claw_c" + i));
			SceneBuilder.Set(boardController, "claw_r" + i, Claw("Claw_r" + i));
		}
		BuildRoundPrefabs();

		PlayController play = gameControllerObj.GetComponent<PlayController>();
		play.board = board;
		play.player = player;
		SceneBuilder.Add<DragControl>(cameraObj).cam = cameraObj.GetComponent<Camera>();
		soundObj.GetComponent<SoundController>().board = board;

		BuildPowerUpShop();
		BuildPlayPanel(play);
		BuildPausePanel();
	}

	GameObject Claw(string name) {
		GameObject claw = SceneBuilder.Child(board, name, false);
		SceneBuilder.Add<tk2dSpriteAnimator>(claw);
		return claw;
	}

	/// <summary>The cat, block and spawner prefabs, the flying heart and its burst.</summary>
	void BuildRoundPrefabs() {
		GameObject cat = b.Prefab("Cat");
		GemController gem = SceneBuilder.Add<GemController>(cat);
		SceneBuilder.Add<BoxCollider>(cat).size = new Vector3(Cell, Cell, 1);
		gem.mySprite = SceneBuilder.Child(cat, "Sprite");
		SceneBuilder.Add<tk2dSpriteAnimator>(gem.mySprite);
		FindGemStatic().catPrefabPublic = cat;

		GameObject block = b.Prefab("SimpleBlock", "Block/SimpleBlock");
		SceneBuilder.Add<BlockController>(block);
		SceneBuilder.Add<tk2dSpriteAnimator>(SceneBuilder.Child(block, "Firework", false));
		SceneBuilder.Child(block, "Hint");

		SceneBuilder.Add<SpawnerController>(b.Prefab("Spawner", "Spawner/Spawner"));

		GameObject heart = b.Prefab("UseHeart1", "GUI/UseHeart1");
		GameObject blow = b.Prefab("heartBlow");
		SceneBuilder.Add<AudioSource>(blow);
		SceneBuilder.Add<HeartBlow>(blow);
		SceneBuilder.Add<PlayUseHeart>(heart).heartBlow = blow;
	}

	/// <summary>GemStatic, a root built (inactive) before this part.</summary>
	static GemStatic FindGemStatic() {
		foreach (GameObject go in Host.Roots()) {
			if (go.GetComponent<GemStatic>() != null) {
				return go.GetComponent<GemStatic>();
			}
		}
		return null;
	}

	/// <summary>The power-up shop: the five power-ups (tick, price, lock), the hearts, play and close.</summary>
	void BuildPowerUpShop() {
		GameObject shop = gc.powerUpPanel;
		PowerUpController powerUps = gameControllerObj.GetComponent<PowerUpController>();
		string[][] items = {
			new[] { "Hint", "hintPriceLabel", "hintUnlockLv" },
			new[] { "Time", "extraTimePriceLabel", "timeUnlockLv" },
			new[] { "FeverTime", "feverTimePriceLabel", "feverTimeUnlockLv" },
			new[] { "DoubleColorBomb", "doubleColorBombPriceLabel", "doubleColorBombUnlockLv" },
			new[] { "Frenzy", "superFrenzyPriceLabel", "frenzyUnlockLv" },
		};
		foreach (string[] item in items) {
			GameObject box = SceneBuilder.Button(shop, "Checkbox" + item[0]);
			SceneBuilder.Add<UICheckbox>(box);
			SceneBuilder.Set(powerUps, "Checkbox" + item[0], box);
			GameObject locked = SceneBuilder.Child(shop, "Checkbox" + item[0] + "_disable");
			int level = (int)typeof(PowerUpController).GetField(item[2]).GetValue(powerUps);
			SceneBuilder.Label(locked, "LockLabel", item[0] + ": level " + level);
			SceneBuilder.Set(powerUps, "Checkbox" + item[0] + "_disable", locked);
			SceneBuilder.Set(powerUps, item[1], SceneBuilder.Label(shop, item[1]).gameObject);
		}

		gc.Play2Button = SceneBuilder.Button(shop, "Play2Button");
		SceneBuilder.Add<UIButton>(gc.Play2Button);
		SceneBuilder.Add<ClosePowerUpShop>(gc.Play2Button);
		powerUps.closeButton = SceneBuilder.Button(shop, "ClosePowerUpButton");
		SceneBuilder.Add<ClickCallBack>(powerUps.closeButton);

		// The hearts the shop shows; the heart spent flies from here to the menu's play button.
		HeartController hearts = gameControllerObj.GetComponent<HeartController>();
		hearts.heart2Panel = SceneBuilder.Child(shop, "heart2Panel");
		for (int i = 1; i <= 5; i++) {
			SceneBuilder.Set(hearts, "heart2_" + i, SceneBuilder.Add<HeartNode>(SceneBuilder.Child(hearts.heart2Panel, "heart2_" + i)).gameObject);
		}
		hearts.heartLabel2 = SceneBuilder.Label(hearts.heart2Panel, "heartLabel2").gameObject;
		hearts.heartTimer2 = SceneBuilder.Label(hearts.heart2Panel, "heartTimer2").gameObject;
	}

	/// <summary>What the round shows over the board, and the friends' ladder with the board.</summary>
	void BuildPlayPanel(PlayController play) {
		GameObject panel = gc.boardPlayPanel;
		PlayerProfile profile = gameControllerObj.GetComponent<PlayerProfile>();
		profile.scoreLabel = SceneBuilder.Label(panel, "scoreLabel").gameObject;
		profile.coinPlayLabel = SceneBuilder.Add<NumberLabel>(SceneBuilder.Child(panel, "coinPlayLabel")).gameObject;

		GameTimer timer = board.GetComponent<GameTimer>();
		timer.timerLabel = SceneBuilder.Label(panel, "timerLabel").gameObject;
		timer.timerProgress = SceneBuilder.Child(panel, "timerProgress");
		SceneBuilder.Add<UISlider>(timer.timerProgress);
		GameObject pause = SceneBuilder.Button(panel, "PauseButton", gameControllerObj, "ClickPauseGame");
		pause.SetActive(false);
		timer.pauseButton = pause;

		ComboTimer combo = board.GetComponent<ComboTimer>();
		combo.comboLabel = SceneBuilder.Label(panel, "comboLabel").gameObject;
		combo.comboBar = SceneBuilder.Child(panel, "comboBar");
		SceneBuilder.Add<UISlider>(combo.comboBar);
		board.GetComponent<FrenzyTimer>().feverFrame = SceneBuilder.Label(panel, "feverFrame", "Fever!").gameObject;

		ReadyPage ready = player.GetComponent<ReadyPage>();
		ready.readyImage = SceneBuilder.Label(panel, "readyImage", "Ready").gameObject;
		ready.goImage = SceneBuilder.Label(panel, "goImage", "Go!").gameObject;
		ready.pauseButton = pause;
		SceneBuilder.Child(panel, "titlepowerup_marker");
		string[] banners = { "Hint", "Extra Time", "Fever Time", "Double Color Bomb", "Super Frenzy" };
		for (int i = 0; i < banners.Length; i++) {
			GameObject banner = b.Prefab("titlepowerup_" + (i + 1));
			SceneBuilder.Add<UILabel>(banner).text = banners[i];
			SceneBuilder.Set(ready, "titlepowerup_" + (i + 1), banner);
		}

		// The ladder must have run its Start before the round starts, so it lives with the board (always active).
		GameObject challenge = SceneBuilder.Child(boardPanel, "ChallengeListPanel");
		ChallengeController ladder = SceneBuilder.Add<ChallengeController>(challenge);
		play.challengerController = challenge;
		ladder.sr = gameControllerObj;
		ladder.board = board;
		ladder.challengeListPanelObject = challenge;
		SceneBuilder.Add<UIPanel>(challenge);
		ladder.challengeListUIGridObject = SceneBuilder.Child(challenge, "Grid");
		SceneBuilder.Add<UIGrid>(ladder.challengeListUIGridObject).cellHeight = 85;
		CoinSpawner coins = SceneBuilder.Add<CoinSpawner>(SceneBuilder.Child(challenge, "coinSpawner"));
		ladder.coinSpawnerObject = coins.gameObject;
		coins.coinDestination = profile.coinPlayLabel;
		coins.coinDrop = b.Prefab("coinDrop");
		SceneBuilder.Add<CoinDropController>(coins.coinDrop);

		GameObject bot = SceneBuilder.Child(panel, "Bot");
		SceneBuilder.Add<BotController>(bot).player = player;
		play.bot = bot;
		AutoPlay auto = SceneBuilder.Add<AutoPlay>(SceneBuilder.Button(panel, "AutoPlay"));
		auto.bot = bot;
		auto.autoPlayLabel = SceneBuilder.Label(auto.gameObject, "autoPlayLabel", "Auto-Play:OFF").gameObject;
		SceneBuilder.Add<FacebookImageIndex>(b.Root("Facebook2"));
	}

	/// <summary>The pause panel: continue, or leave the round for the menu.</summary>
	void BuildPausePanel() {
		GameObject panel = gc.pausePanel;
		PauseGame pause = panel.GetComponent<PauseGame>();
		pause.board = board;
		pause.player = player;
		SceneBuilder.Add<ContinueButton>(SceneBuilder.Button(panel, "ContinueButton"));
		SceneBuilder.Add<MainMenuButton>(SceneBuilder.Button(panel, "MainMenuButton")).pauseButton = board.GetComponent<GameTimer>().pauseButton;
		SceneBuilder.Add<BackToMenu>(SceneBuilder.Button(panel, "BackToMenuButton"));
	}
}
