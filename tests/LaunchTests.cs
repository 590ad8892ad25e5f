/*
 * Runs offline sessions from the launch, first on empty prefs and then on a returning player's
 * prefs, and checks which panels each show dump holds at every step.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>Launch offline, start screen, tutorial or menu, back from the background.</summary>
public class LaunchTests {

	[Fact]
	public void NewPlayerSeesLoadingThenStartScreenThenTheTutorial() {
		using (Session s = new Session()) {
			// The first dump is taken at once, before any wait, so the loading panel is still up.
			List<string> shows = s.Run("show", "wait 2", "show", "click StartButton", "wait 2", "show");
			Assert.Contains("[loadingPanel]", shows[0]);
			Assert.Contains("[startPanel]", shows[1]);
			Assert.DoesNotContain("[loadingPanel]", shows[1]);
			Assert.DoesNotContain("[startPanel]", shows[2]);
			Assert.Contains("[tutorialPanel]", shows[2]);
		}
	}

	[Fact]
	public void ReturningPlayerSeesTheMenuWithTheirValuesAndResumeReloads() {
		using (Session s = new Session("CompleteTutorial", "true", "coin", "1234", "diamond", "7", "level", "3", "score", "5000")) {
			// A resume followed by only 0.2 s catches the loading panel of the reload, and 3 s
			// more brings the menu back.
			List<string> shows = s.Run("wait 2", "click StartButton", "wait 2", "show", "pause", "resume", "wait 0.2", "show", "wait 3", "show");
			Assert.Contains("[menuPanel]", shows[0]);
			// No heart prefs are given, so the hearts start full at 5/5.
			Assert.Contains("hearts: 5/5", shows[0]);
			Assert.Contains("coinLabel: 1,234", shows[0]);
			Assert.Contains("diamondLabel: 7", shows[0]);
			Assert.Contains("lvLabel: 3", shows[0]);
			Assert.Contains("[loadingPanel]", shows[1]);
			Assert.Contains("[menuPanel]", shows[2]);
			Assert.DoesNotContain("[loadingPanel]", shows[2]);
		}
	}
}
