using UnityEngine;

/// <summary>
/// The option panel: the sound effect and music switches, the language popup (with Localization and its
/// languages), the Game Center buttons, the login or logout button, the close button. Also the Android back
/// key, the menu key bound to the options button, and the screen and font setup run at start.
/// </summary>
public partial class MainScene {

	void BuildOptions() {
		GameObject option = gc.optionPanel;
		OptionController options = option.GetComponent<OptionController>();

		// Sound effects and music: a button each, bound to its switch, with the on/off backgrounds and the label.
		SoundController sound = soundObj.GetComponent<SoundController>();
		sound.efxButton = SceneBuilder.Button(option, "EFXButton", soundObj, "SetEFX");
		sound.efx_bg_on = SceneBuilder.Child(sound.efxButton, "efx_bg_on");
		sound.efx_bg_off = SceneBuilder.Child(sound.efxButton, "efx_bg_off");
		sound.efxLabel = SceneBuilder.Label(sound.efxButton, "efxLabel").gameObject;
		sound.bgmButton = SceneBuilder.Button(option, "BGMButton", soundObj, "SetBGM");
		sound.bgm_bg_on = SceneBuilder.Child(sound.bgmButton, "bgm_bg_on");
		sound.bgm_bg_off = SceneBuilder.Child(sound.bgmButton, "bgm_bg_off");
		sound.bgmLabel = SceneBuilder.Label(sound.bgmButton, "bgmLabel").gameObject;

		// The language popup lists the languages Localization holds; a click opens it, a click on one picks it.
		SceneBuilder.Add<Localization>(b.Root("Localization")).languages = new[] { new TextAsset("English", ""), new TextAsset("Thai", "") };
		GameObject language = SceneBuilder.Button(option, "LanguagePopup");
		SceneBuilder.Add<LanguageSelection>(language);
		language.GetComponent<UIPopupList>().textLabel = SceneBuilder.Label(language, "languageLabel");

		// Game Center: the leaderboard (an Android-enabled button) and the achievement reset.
		GameObject gameCenter = SceneBuilder.Button(option, "GameCenterButton");
		SceneBuilder.Add<GameCenterButton>(gameCenter).optionController = option;
		SceneBuilder.Add<DeviceEnableController>(gameCenter).Android = true;
		SceneBuilder.Add<ResetGameCenter>(SceneBuilder.Button(option, "ResetGameCenterButton"));

		// Login or logout, whichever matches the mode (OptionController.Update picks).
		options.loginFacebookButton = SceneBuilder.Button(option, "LoginFacebookButton");
		SceneBuilder.Add<LoginFacebookButton>(options.loginFacebookButton);
		SceneBuilder.Label(options.loginFacebookButton, "Label", "Facebook Login");
		options.logoutFacebookButton = SceneBuilder.Button(option, "LogoutFacebookButton");
		SceneBuilder.Add<LogoutFacebookButton>(options.logoutFacebookButton);
		SceneBuilder.Label(options.logoutFacebookButton, "Label", "Facebook Logout");

		// The Android back key quits; the menu key presses the options button.
		SceneBuilder.Add<AndroidExit>(b.Root("AndroidExit"));
		SceneBuilder.Add<UIButtonKeyBinding>(gc.menuPanel.transform.Find("OptionButton").gameObject).keyCode = KeyCode.Menu;

		// Fonts and virtual screen heights for the screen size; the front layer is the UI root.
		SceneBuilder.Add<FontController>(b.Root("FontController")).frontLayer = ui;
	}
}
