/*
 * Plays rounds offline from fixed command lists and checks the time-up, the extra-time offer, the
 * result count-up and the popups that follow, using panel dumps, output lines and saved prefs.
 * ToPlay starts a round and ToPopups waits past its end. The values asserted depend on seeded
 * Auto-Play, one fixed tap and the wait lengths, so a change to scoring, to the timer or to these
 * waits changes them.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>Time up and the extra-time offer, the end of a round and its popups, rate and like.</summary>
public class ResultTests {

	// The timer runs 17 s in; Auto-Play (seed 1) reaches 183,000 by the time-up at 77 s.
	static readonly string[] ToPlay = { "wait 2", "click StartButton", "wait 2", "click PlayButton", "wait 1", "click Play2Button", "wait 12" };
	// From the time-up at 77 s: settle, last bonus, result count-up, then the first popup by 95 s.
	static readonly string[] ToPopups = ToPlay.Concat(new[] { "wait 78" }).ToArray();

	[Fact]
	public void TimeUpNearTheBestOffersExtraTimeBuyingTakesThreeDiamondsAndGivesTenSeconds() {
		// A best of 200,000 lies close to Auto-Play's 183,000 at time-up, and 10 diamonds cover
		// the price of 3, so the offer is made.
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "10", "score", "200000")) {
			// Dumps at the time-up, right after buying, 3 s later while the clock runs again, and
			// 11 s later at the second time-up.
			List<string> shows = s.Run(ToPlay, "click AutoPlay", "wait 65", "show", "click BuyExtraTimeButton", "show",
				"wait 3", "show", "wait 11", "show");
			Assert.Contains("timeoutImage: Time up", shows[0]);
			Assert.Contains("[extraTimePanel]", shows[0]);
			Assert.Contains("highScoreExtraLabel: highscore | 200,000", shows[0]);
			Assert.Contains("scoreExtraLabel: Your Score | 183,000", shows[0]);
			Assert.Contains("diamondLabel: 10", shows[0]);
			Assert.Contains("diamondLabel: 7", shows[1]);
			// Buying sets the clock to 10 and shows the ready image before the clock runs.
			Assert.Contains("timerLabel: 10", shows[1]);
			Assert.Contains("readyImage: Ready", shows[1]);
			Assert.Contains("timerLabel: 9", shows[2]);
			Assert.DoesNotContain("[extraTimePanel]", shows[2]);
			// The second time-up makes no offer: the round ends.
			Assert.Contains("timeoutImage: Time up", shows[3]);
			Assert.DoesNotContain("[extraTimePanel]", shows[3]);
			// Pass 1 appears only when extra time was bought; the next tests check that it is
			// absent otherwise.
			Assert.Contains("Pass 1", s.Output);
		}
	}

	[Fact]
	public void DecliningTheOfferEndsTheRoundAndKeepsTheDiamonds() {
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "10", "score", "200000")) {
			// Closing the offer ends the round, and 25 s lets the result run through to the
			// level-up popup.
			List<string> shows = s.Run(ToPlay, "click AutoPlay", "wait 65", "click CloseExtraTime", "wait 25", "show");
			// Makes sure CloseExtraTime really was active when it was clicked.
			Assert.DoesNotContain("nothing active named CloseExtraTime", s.Output);
			Assert.Contains("[levelUpPanel]", shows[0]);
			// 11 diamonds: none were spent on the offer and one came from the level up.
			Assert.Contains("diamondLabel: 11", shows[0]);
			Assert.Equal("11", s.Pref("diamond"));
			// 183,000 is below the best, so the saved score stays at 200,000.
			Assert.Equal("200000", s.Pref("score"));
		}
	}

	[Fact]
	public void WithTooFewDiamondsThereIsNoOffer() {
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "2", "score", "200000")) {
			List<string> shows = s.Run(ToPlay, "click AutoPlay", "wait 65", "show");
			Assert.Contains("timeoutImage: Time up", shows[0]);
			Assert.DoesNotContain("[extraTimePanel]", shows[0]);
			Assert.DoesNotContain("Pass 1", s.Output);
		}
	}

	[Fact]
	public void TheRoundEndsWithTheResultHighScoreAndLevelUpThenTheMenuWithTheNewValues() {
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "10", "coin", "500")) {
			// One tap that makes a line (seed 1), then the round runs out; the result is closed early.
			List<string> shows = s.Run(ToPlay, "tap 5 2", "wait 68", "show", "click CloseResultButton", "wait 1", "show",
				"wait 10", "show", "click CloseHighScore", "wait 1", "show", "click CloseLevelUp", "wait 1", "show");
			Assert.Contains("[resultPanel]", shows[0]);
			Assert.Contains("scoreResult: 3,510", shows[0]);
			Assert.Contains("bonusScoreResult: 35", shows[0]);
			Assert.DoesNotContain("[resultPanel]", shows[1]);
			// 3,510 points plus a bonus of 35 make the new high score of 3,545, set against the
			// old 0.
			Assert.Contains("newHighScoreResult: 3,545", shows[2]);
			Assert.Contains("oldHighScoreResult: 0", shows[2]);
			Assert.Contains("lvLabelResult: LV.2", shows[3]);
			Assert.Contains("diamondResultLabel_normal: 1", shows[3]);
			Assert.Contains("[menuPanel]", shows[4]);
			Assert.Contains("ScorePointLabel: 3,545", shows[4]);
			Assert.Contains("lvLabel: 2", shows[4]);
			// 500 coins plus 100 from the round make 600, and 10 diamonds plus 1 from the level up
			// make 11.
			Assert.Contains("coinLabel: 600", shows[4]);
			Assert.Contains("diamondLabel: 11", shows[4]);
			// All four values are saved to prefs as well as shown.
			Assert.Equal(new[] { "3545", "2", "600", "11" }, new[] { "score", "level", "coin", "diamond" }.Select(s.Pref));
		}
	}

	[Fact]
	public void ReachingLevelFourAsksForAReviewTheButtonGivesThreeDiamondsOpensTheStoreAndResumeCloses() {
		// Level 3 at 80 percent, so this round's points lift the player to level 4 and bring the
		// review popup.
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "10", "level", "3", "percent", "80")) {
			List<string> shows = s.Run(ToPopups, "click CloseLevelUp", "wait 1", "show", "click ReviewButton", "wait 1", "show",
				"pause", "resume", "wait 1", "show");
			Assert.Contains("[reviewPanel]", shows[0]);
			Assert.Contains("diamondLabel: 11", shows[0]);
			// The review button adds 3 diamonds to the 11, making 14, and opens the store page.
			Assert.Contains("diamondLabel: 14", shows[1]);
			Assert.Contains("OpenURL market://details?id=", s.Output);
			// Coming back from the background after the store closes the review popup.
			Assert.DoesNotContain("[reviewPanel]", shows[2]);
			Assert.Contains("[menuPanel]", shows[2]);
			Assert.Equal("14", s.Pref("diamond"));
		}
	}

	[Fact]
	public void ReachingLevelFiveUnlocksExtraTimeAndSkippingThePageLikeGivesNothing() {
		// Level 4 at 86 percent; the round lifts the player to level 5, which unlocks Extra Time
		// and brings the page-like popup.
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "10", "level", "4", "percent", "86")) {
			List<string> shows = s.Run(ToPopups, "show", "click CloseLevelUp", "wait 1", "show", "click SkipFacebookButton", "wait 1", "show");
			Assert.Contains("powerupUnlock2: Unlocked: Extra Time", shows[0]);
			Assert.Contains("[facebookLikePanel]", shows[1]);
			Assert.Contains("[menuPanel]", shows[2]);
			Assert.Contains("diamondLabel: 11", shows[2]);
			// Skipping opens no page and adds no diamonds.
			Assert.DoesNotContain("OpenURL", s.Output);
			Assert.Equal("11", s.Pref("diamond"));
			// 86% of level 4's 700 plus 100 leaves 2 past it: a percent of level 5's 900.
			Assert.Equal(2f / 900 * 100, float.Parse(s.Pref("percent")), 3);
		}
	}
}
