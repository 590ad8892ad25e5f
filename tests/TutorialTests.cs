/*
 * Runs the tutorial from fresh or completed prefs and checks each settled step's board, score and
 * hand. ToTheTutorial reaches the first panel. ThroughTheSteps clicks all ten panels and yields
 * nine shows: eight step boards, then the screen after the last panel. Grid cuts a show from the
 * [Tutorial] header up to the hand letter. The CompleteTutorial pref, read after each run, tells
 * whether the first run was marked finished.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The tutorial's first run, its replay from How to Play, skip, and the app backgrounded during it.</summary>
public class TutorialTests {

	static readonly string[] ToTheTutorial = { "wait 2", "click StartButton", "wait 2" };

	/// <summary>Clicks through the ten panels, showing after each step once its cascade has settled.</summary>
	static readonly string[] ThroughTheSteps = {
		"show", "click Panel1Button", "click Panel2Button", "wait 1.5", "show",
		"click Panel3Button", "wait 2", "show", "click Panel4Button", "wait 2", "show",
		"click Panel5Button", "wait 2", "show", "click Panel6Button", "wait 2", "show",
		"click Panel7Button", "wait 2", "show", "click Panel8Button", "wait 2.5", "show",
		"click Panel9Button", "click Panel10Button", "wait 3", "show",
	};

	static string Grid(string show) {
		string grid = show.Substring(show.IndexOf("[Tutorial]"));
		// Adding 7 keeps the six characters of "hand: " and the single letter after it, so
		// EndsWith checks the hand.
		return grid.Substring(0, grid.IndexOf("hand: ") + 7);
	}

	[Fact]
	public void NewPlayerClicksThroughEveryStepToTheMenu() {
		using (Session s = new Session()) {
			List<string> shows = s.Run(ToTheTutorial.Concat(ThroughTheSteps).Concat(new[] { "click StartButton", "wait 2", "show" }).ToArray());
			// The scores and hands line up with shows[0] to shows[7], one per settled step.
			string[] scores = { "0", "270", "750", "1,500", "4,500", "7,500", "17,500", "60,000" };
			string[] hands = { "W", "B", "Y", "B", "B", "W", "R", "R" };
			for (int i = 0; i < 8; i++) {
				Assert.Contains("_scoreLabel: " + scores[i] + "\n", shows[i]);
				Assert.EndsWith("hand: " + hands[i], Grid(shows[i]));
				Assert.DoesNotContain(".", Grid(shows[i]));
				Assert.DoesNotContain("*", Grid(shows[i]));
				// Steps 1 to 6 must each change the board from the step before.
				if (i > 0 && i < 7) {
					Assert.NotEqual(Grid(shows[i - 1]), Grid(shows[i]));
				}
			}
			Assert.Contains("Panel1Label", shows[0]);
			Assert.Contains("  R B b G W Y R", shows[2]);
			Assert.Contains("  W R B C W Y R", shows[3]);
			Assert.DoesNotContain("C", Grid(shows[4]));
			Assert.DoesNotContain("b", Grid(shows[5]));
			Assert.Contains("_coinLabel: 10", shows[7]);
			Assert.Contains("Panel9Label", shows[7]);
			Assert.Contains("[startPanel]", shows[8]);
			Assert.Contains("[menuPanel]", shows[9]);
			Assert.DoesNotContain("[tutorialPanel]", shows[9]);
			Assert.Equal("true", s.Pref("CompleteTutorial"));
		}
	}

	[Fact]
	public void ReplayAfterAFirstRunEndsBackOnTheMenu() {
		using (Session s = new Session()) {
			// Skip ends the first run, then How to Play starts the tutorial as a replay.
			string[] toTheReplay = { "click SkipButton", "wait 1", "click StartButton", "wait 2", "click HowToPlayButton", "wait 2" };
			List<string> shows = s.Run(ToTheTutorial.Concat(toTheReplay).Concat(ThroughTheSteps).ToArray());
			Assert.Contains("Panel1Label", shows[0]);
			Assert.Contains("Panel3Label", shows[1]);
			Assert.Contains("_scoreLabel: 270\n", shows[1]);
			Assert.Contains("_scoreLabel: 60,000", shows[7]);
			Assert.Contains("[menuPanel]", shows[8]);
			Assert.DoesNotContain("[tutorialPanel]", shows[8]);
			Assert.DoesNotContain("[startPanel]", shows[8]);
		}
	}

	[Fact]
	public void SkipEndsTheFirstRunAndMarksItComplete() {
		using (Session s = new Session()) {
			List<string> shows = s.Run(ToTheTutorial.Concat(new[] { "click Panel1Button", "click SkipButton", "wait 1", "show" }).ToArray());
			Assert.DoesNotContain("[tutorialPanel]", shows[0]);
			Assert.Contains("[startPanel]", shows[0]);
			Assert.Equal("true", s.Pref("CompleteTutorial"));
		}
	}

	[Fact]
	public void BackgroundingMidRunRestartsAFirstRunButEndsAReplay() {
		// The app goes to the background and back partway through the steps.
		string[] commands = { "click Panel1Button", "click Panel2Button", "wait 1.5", "pause", "resume", "wait 2", "show" };
		using (Session s = new Session()) {
			string shown = s.Run(ToTheTutorial.Concat(commands).ToArray())[0];
			Assert.Contains("Panel1Label", shown);
			Assert.Contains("_scoreLabel: 0\n", shown);
			// A first run restarts at panel 1 with score 0 and its opening board, still not marked
			// complete.
			Assert.Contains("  B B Y B B W W", shown);
			Assert.NotEqual("true", s.Pref("CompleteTutorial"));
		}
		using (Session s = new Session("CompleteTutorial", "true")) {
			// In a replay, the same backgrounding returns to the menu instead.
			string shown = s.Run(ToTheTutorial.Concat(new[] { "click HowToPlayButton", "wait 2" }).Concat(commands).ToArray())[0];
			Assert.Contains("[menuPanel]", shown);
			Assert.DoesNotContain("[tutorialPanel]", shown);
		}
	}
}
