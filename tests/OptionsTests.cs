/*
 * Checks options, keys and the socket test scene in offline sessions; two tests set Scene before
 * Run to start in another scene, and gui commands press the buttons that scene draws. Settings are
 * checked in the dumps and in saved prefs, and a second Run shows that they last across a fresh
 * start.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>Options (sound, music, language, Game Center), the back key; the socket test scene and the loaders.</summary>
public class OptionsTests {

	/// <summary>
	/// Ends on the options panel opened from the menu, without a show.
	/// </summary>
	static readonly string[] ToOptions = { "wait 2", "click StartButton", "wait 2", "click OptionButton" };

	[Fact]
	public void MusicOffAndThePickedLanguageAreKeptAcrossStarts() {
		using (Session s = new Session("CompleteTutorial", "true")) {
			// The language popup lists Thai as an entry only until Thai is picked.
			List<string> shows = s.Run(ToOptions, "show", "click BGMButton", "click LanguagePopup", "show", "click Thai", "show", "click optionPanel/closeButton", "wait 1", "show");
			Assert.Contains("bgmLabel: on", shows[0]);
			Assert.Contains("languageLabel: English", shows[0]);
			Assert.Contains("Label: Facebook Login", shows[0]);
			Assert.DoesNotContain("Facebook Logout", shows[0]);
			Assert.Contains("bgmLabel: off", shows[1]);
			Assert.Contains("Thai: Thai", shows[1]);
			Assert.Contains("languageLabel: Thai", shows[2]);
			Assert.DoesNotContain("Thai: Thai", shows[2]);
			Assert.DoesNotContain("[optionPanel]", shows[3]);
			Assert.Equal("false", s.Pref("BGM_On"));
			Assert.Equal("Thai", s.Pref("Language"));

			// A second start on the saved prefs: music is still off, Thai is still picked, and two
			// clicks on the effects button leave effects on.
			shows = s.Run(ToOptions, "show", "click EFXButton", "click EFXButton", "show");
			Assert.Contains("bgmLabel: off", shows[0]);
			Assert.Contains("efxLabel: on", shows[0]);
			Assert.Contains("languageLabel: Thai", shows[0]);
			Assert.Contains("efxLabel: on", shows[1]);
			Assert.Equal("true", s.Pref("EFX_On"));
		}
	}

	[Fact]
	public void MenuKeyOpensOptionsAndTheBackKeyQuits() {
		using (Session s = new Session("CompleteTutorial", "true")) {
			List<string> shows = s.Run("wait 2", "click StartButton", "wait 2", "key Menu", "show", "key Escape", "show");
			// Only the first show gives a dump; after Escape quits, the second show gives none.
			Assert.Single(shows);
			Assert.Contains("[optionPanel]", shows[0]);
			Assert.Contains("Application.Quit", s.Output);
		}
	}

	[Fact]
	public void GameCenterButtonShowsTheScoreReportedAfterSignInAndResetClearsAchievements() {
		using (Session s = new Session("CompleteTutorial", "true")) {
			// Starts in the socket test scene, whose GUI sends a score before the game is loaded.
			s.Scene = Scenes.SocketTest;
			s.Run("gui Socket Init", "gui Request Send Score", "click LoadGameButton", ToOptions, "click GameCenterButton", "click ResetGameCenterButton");
			Assert.Contains("Leaderboard UI: swapcats 500", s.Output);
			Assert.Contains("Achievements reset", s.Output);
		}
	}

	[Fact]
	public void BootLoadsTheSocketTestSceneWhoseButtonsAnswerOfflineAndLoadTheGame() {
		using (Session s = new Session()) {
			s.Scene = Scenes.Boot;
			// The GUI buttons answer offline with the heart count before and after a play request,
			// 5 and then 4.
			List<string> shows = s.Run("wait 0.5", "show", "gui Request Get Info", "gui Request Play Game", "click LoadGameButton", "wait 2", "show");
			Assert.Contains("Request Play Game", shows[0]);
			Assert.Contains("Success : {\"currentenergy\":\"5\"", s.Output);
			Assert.Contains("Success : {\"currentenergy\":\"4\"", s.Output);
			Assert.Contains("[startPanel]", shows[1]);
			// Once LoadGameButton has loaded the game, the test scene's GUI is gone from the dump.
			Assert.DoesNotContain("[GUI]", shows[1]);
		}
	}
}
