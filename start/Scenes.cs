/*
 * Turns a scene name into objects made in code: Load picks a builder, and each builder creates its
 * root objects through one SceneBuilder, adds components onto them with the static helpers, sets
 * their fields and then activates the roots. The socket test scene also fills the builder before
 * activation, while Boot only activates. The scenes are linked only by data: LoadScene and
 * LoadSceneTest each receive the name of the scene to load next as a string. FieldComponents is a
 * lookup from a GameObject field's name to the component types that object needs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code: the game scene (Main), the socket test scene (SocketTest) and a test
/// bootstrap (Boot) that loads the socket test scene.
/// </summary>
public static partial class Scenes {

	public const string Main = "Main";
	public const string SocketTest = "SocketTest";
	public const string Boot = "Boot";
	public const string UiRootName = "UI Root";
	public const int ScreenWidth = 640;
	public const int ScreenHeight = 960;

	/// <summary>Builds the scene named; Application.LoadLevel comes here too.</summary>
	public static void Load(string name) {
		// Matching is exact and case-sensitive against the constants above, so "main" or "Main "
		// falls through to default.
		switch (name) {
		case Main:
			// Main is built by a new MainScene object on each call, while the other two scenes
			// come from static methods of this class.
			new MainScene().Build();
			break;
		case SocketTest:
			BuildSocketTest();
			break;
		case Boot:
			BuildBoot();
			break;
		// An unknown name is only logged: nothing is built and no exception reaches the caller.
		default:
			Debug.LogError("Scene '" + name + "' couldn't be loaded");
			break;
		}
	}

	/// <summary>The socket test scene: the OnGUI test panel and a button back to the game.</summary>
	static void BuildSocketTest() {
		// Both roots come from this one builder, the same instance that Fill and Activate are
		// called on afterwards.
		SceneBuilder b = new SceneBuilder();
		GameObject panel = b.Root("SocketGUI");
		SceneBuilder.Add<SocketGUI>(panel);
		GameObject ui = b.Root(UiRootName);
		// The back button is placed under the UI root rather than under the SocketGUI panel.
		GameObject back = SceneBuilder.Button(ui, "LoadGameButton");
		// The target is set through Set with the field named as the string "sceneName", so the
		// compiler does not tie that string to LoadScene's field; BuildBoot instead assigns
		// LoadSceneTest.sceneName directly.
		SceneBuilder.Set(SceneBuilder.Add<LoadScene>(back), "sceneName", Main);
		// Fill comes after all objects and components are added and before Activate; BuildBoot has
		// no Fill step.
		b.Fill();
		b.Activate();
	}

	/// <summary>The test bootstrap: LoadSceneTest loads the socket test scene as it starts.</summary>
	static void BuildBoot() {
		SceneBuilder b = new SceneBuilder();
		// Add returns the added component, so its sceneName is set in the same statement with no
		// Set call.
		SceneBuilder.Add<LoadSceneTest>(b.Root("LoadSceneTest")).sceneName = SocketTest;
		b.Activate();
	}

	/// <summary>
	/// Components a GameObject field of the given name must carry, read off the code that fetches them.
	/// Fields not listed get a bare object, or a label when the name ends in "Label".
	/// </summary>
	public static readonly Dictionary<string, Type[]> FieldComponents = new Dictionary<string, Type[]> {
		{ "CheckboxDoubleColorBomb", new[] { typeof(UICheckbox) } },
		{ "CheckboxFeverTime", new[] { typeof(UICheckbox) } },
		{ "CheckboxFrenzy", new[] { typeof(UICheckbox) } },
		{ "CheckboxHint", new[] { typeof(UICheckbox) } },
		{ "CheckboxTime", new[] { typeof(UICheckbox) } },
		{ "NextChallengePicture", new[] { typeof(UITexture), typeof(FacebookImageController) } },
		{ "Play2Button", new[] { typeof(UIButton) } },
		{ "_challengeGrid", new[] { typeof(UIGrid) } },
		{ "_challengePanel", new[] { typeof(UIPanel) } },
		{ "_coinLabel", new[] { typeof(NumberLabel) } },
		{ "_comboBar", new[] { typeof(UISlider) } },
		{ "challengeListPanelObject", new[] { typeof(UIPanel) } },
		{ "challengeListUIGridObject", new[] { typeof(UIGrid) } },
		{ "bonusScoreResult", new[] { typeof(NumberLabel) } },
		{ "clawcol", new[] { typeof(tk2dSpriteAnimator) } },
		{ "clawrow", new[] { typeof(tk2dSpriteAnimator) } },
		{ "closeButton", new[] { typeof(BoxCollider), typeof(ClickCallBack) } },
		{ "coinLabel", new[] { typeof(NumberLabel) } },
		{ "coinPlayLabel", new[] { typeof(NumberLabel) } },
		{ "coinRewardLabel", new[] { typeof(NumberLabel) } },
		{ "coinStatLabel", new[] { typeof(NumberLabel) } },
		{ "coinSpawner", new[] { typeof(CoinSpawner) } },
		{ "coinSpawnerObject", new[] { typeof(CoinSpawner) } },
		{ "comboBar", new[] { typeof(UISlider) } },
		{ "countDown", new[] { typeof(AudioSource) } },
		{ "dayObject", new[] { typeof(UILabel) } },
		{ "day1", new[] { typeof(RewardNode) } },
		{ "day2", new[] { typeof(RewardNode) } },
		{ "day3", new[] { typeof(RewardNode) } },
		{ "day4", new[] { typeof(RewardNode) } },
		{ "diamondLabel", new[] { typeof(NumberLabel) } },
		{ "errorButton", new[] { typeof(BoxCollider), typeof(ErrorButton) } },
		{ "expLabel", new[] { typeof(NumberLabel) } },
		{ "firework", new[] { typeof(tk2dSpriteAnimator) } },
		{ "fireworkObject", new[] { typeof(tk2dSpriteAnimator) } },
		{ "friendListGrid", new[] { typeof(UIGrid), typeof(UICenterOnChild) } },
		{ "friendListPanel", new[] { typeof(UIPanel) } },
		{ "frontLayer", new[] { typeof(UIRoot) } },
		{ "backLayer", new[] { typeof(UIRoot) } },
		{ "globalListGrid", new[] { typeof(UIGrid), typeof(UICenterOnChild) } },
		{ "globalListPanel", new[] { typeof(UIPanel) } },
		{ "h_claw", new[] { typeof(tk2dSpriteAnimator) } },
		{ "v_claw", new[] { typeof(tk2dSpriteAnimator) } },
		{ "heart1_1", new[] { typeof(HeartNode) } },
		{ "heart1_2", new[] { typeof(HeartNode) } },
		{ "heart1_3", new[] { typeof(HeartNode) } },
		{ "heart1_4", new[] { typeof(HeartNode) } },
		{ "heart1_5", new[] { typeof(HeartNode) } },
		{ "heart2_1", new[] { typeof(HeartNode) } },
		{ "heart2_2", new[] { typeof(HeartNode) } },
		{ "heart2_3", new[] { typeof(HeartNode) } },
		{ "heart2_4", new[] { typeof(HeartNode) } },
		{ "heart2_5", new[] { typeof(HeartNode) } },
		{ "hourObject", new[] { typeof(UILabel) } },
		{ "minObject", new[] { typeof(UILabel) } },
		{ "inviteFriendGrid", new[] { typeof(UIGrid) } },
		{ "levelPanel", new[] { typeof(LevelPanelController) } },
		{ "lvProgress", new[] { typeof(UISlider) } },
		{ "mailListGrid", new[] { typeof(UIGrid) } },
		{ "mailListPanel", new[] { typeof(UIPanel) } },
		{ "middleLayer", new[] { typeof(tk2dCamera) } },
		{ "myGlobalListGrid", new[] { typeof(UIGrid), typeof(UICenterOnChild) } },
		{ "newHighScoreResult", new[] { typeof(UILabel) } },
		{ "oldHighScoreResult", new[] { typeof(UILabel) } },
		{ "percentBar", new[] { typeof(UISlider) } },
		{ "rankResult", new[] { typeof(UILabel) } },
		{ "scoreResult", new[] { typeof(NumberLabel) } },
		{ "stageBGM", new[] { typeof(AudioSource) } },
		{ "starSpawner", new[] { typeof(CoinSpawner) } },
		{ "titleBGM", new[] { typeof(AudioSource) } },
		{ "timerProgress", new[] { typeof(UISlider) } },
		{ "tutorialCoinSpawner", new[] { typeof(CoinSpawner) } },
		{ "weekTime", new[] { typeof(ServerTimer) } },
	};
}
