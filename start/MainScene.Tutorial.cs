using UnityEngine;

/// <summary>The tutorial panel and its scripted board.</summary>
public partial class MainScene {

	static readonly string[] TutorialTexts = {
		"Tap a cat to swap it with the cat in your hand. Line up 3 or more of one colour!",
		"Line up 3 cats.",
		"Line up 4 cats to make a bomb cat.",
		"Line up 5 cats to make a colour cat.",
		"Tap the colour cat: every cat of one colour bursts.",
		"Line up the bomb cat to blast the cats around it.",
		"Make a cross: the claws clear a whole row and column.",
		"Pass a friend's score to win coins.",
		"Beat your friends' scores on the weekly ranking.",
		"You are ready. Have fun!",
	};

	void BuildTutorial() {
		GameObject tutorial = Panel("tutorialPanel", typeof(TutorialController));
		TutorialController controller = tutorial.GetComponent<TutorialController>();
		controller.skipButton = SceneBuilder.Button(tutorial, "SkipButton", tutorial, "CompleteTutorial");

		// Step panels, each with its text and the button that runs its step (ClickStep1..10; the eighth
		// button stands beside its panel, which stays up while the coin drops).
		for (int i = 1; i <= 10; i++) {
			GameObject panel = SceneBuilder.Child(tutorial, "Panel" + i, false);
			SceneBuilder.Set(controller, "Panel" + i, panel);
			SceneBuilder.Label(panel, "Panel" + i + "Label", TutorialTexts[i - 1]);
			GameObject button = SceneBuilder.Button(i == 8 ? tutorial : panel, "Panel" + i + "Button", tutorial, "ClickStep" + i);
			if (i == 8) {
				button.SetActive(false);
				controller.Panel8Button = button;
			}
		}

		// The board: cells 97 units apart under catGroup. NGUI's root scales the UI to 2/960 world units a
		// pixel, and the cats' lerps run in world units, so the group carries that scale.
		controller.catGroup = SceneBuilder.Child(tutorial, "catGroup");
		controller.catGroup.transform.localScale = Vector3.one * (2f / Scenes.ScreenHeight);
		// The hand cat's marker stands beside the group, not in it: ClearAll destroys the group's children.
		controller.head = SceneBuilder.Child(tutorial, "head");
		controller.head.transform.localPosition = new Vector3(0, -97f * 5, 0) * (2f / Scenes.ScreenHeight);

		GameObject block = b.Prefab("TutorialBlock");
		TutorialBlock tutorialBlock = SceneBuilder.Add<TutorialBlock>(block);
		tutorialBlock.firework = SceneBuilder.Child(block, "Firework", false);
		SceneBuilder.Add<tk2dSpriteAnimator>(tutorialBlock.firework);
		tutorialBlock.hint = SceneBuilder.Child(block, "Hint", false);
		controller.blockPreFab = block;
		foreach (string colour in new[] { "red", "blue", "green", "white", "yellow" }) {
			GameObject cat = b.Prefab("Tutorial" + char.ToUpper(colour[0]) + colour.Substring(1) + "Cat");
			SceneBuilder.Add<TutorialGem>(cat);
			SceneBuilder.Add<tk2dSpriteAnimator>(cat);
			SceneBuilder.Set(controller, colour + "PreFab", cat);
		}

		// The coin that drops when the friend's score is passed, and the strip of friends' scores.
		GameObject spawnerObj = SceneBuilder.Child(tutorial, "tutorialCoinSpawner");
		CoinSpawner spawner = SceneBuilder.Add<CoinSpawner>(spawnerObj);
		spawner.coinDrop = b.Prefab("TutorialCoin");
		SceneBuilder.Add<CoinDropController>(spawner.coinDrop);
		spawner.coinDestination = SceneBuilder.Child(tutorial, "coinDestination");
		controller.tutorialCoinSpawner = spawnerObj;
		controller._challengeGrid = SceneBuilder.Child(tutorial, "_challengeGrid");
		SceneBuilder.Add<UIGrid>(controller._challengeGrid).cellHeight = 40f;
	}
}
