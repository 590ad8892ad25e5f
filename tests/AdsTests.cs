/*
 * Drives the game through scripted command lists in a Session seeded with player prefs, then
 * checks the output text and the panel dumps that each "show" command returns. Launch, StartRound
 * and Round are reusable command sequences that the tests concatenate in Run calls, and their
 * waits are seconds of game time. Assertions count exact output lines with Count, slice the output
 * around markers such as Runner.ShowBegin or the last RESUMED, and read saved prefs back through
 * Pref. The paid-purchase test builds a Runner itself because it has to set
 * Billing.Store.answersPaid and silence Host.Output, and it restores both in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>PlayHaven placements and rewards, the rewarded-video chest, analytics, local notifications.</summary>
public class AdsTests {

	/// <summary>
	/// Two seconds of loading, the start button, then three seconds for the menu and its
	/// launch-time ad request; every test here begins with it.
	/// </summary>
	static readonly string[] Launch = { "wait 2", "click StartButton", "wait 3" };
	/// <summary>
	/// Starts a round from the menu and stays 8 s in, which spends a heart but does not finish the
	/// round.
	/// </summary>
	static readonly string[] StartRound = { "click PlayButton", "wait 1", "click Play2Button", "wait 8" };
	/// <summary>
	/// A whole round: the 8 s start plus 75 s is long enough for the round to end so that
	/// CloseResultButton can be clicked, then 5 s for what follows the result.
	/// </summary>
	static readonly string[] Round = { "click PlayButton", "wait 1", "click Play2Button", "wait 8", "wait 75", "click CloseResultButton", "wait 5" };

	/// <summary>
	/// Counts only whole lines equal to line: Escape makes dots and bars literal, and Multiline
	/// makes ^ and $ anchor at each line, so "PAUSED | while Playing" is not counted inside a
	/// longer line that merely contains it.
	/// </summary>
	static int Count(string output, string line) {
		return Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
	}

	[Fact]
	public void LaunchEndsWithDailyPromotionAndShowsTheChestReady() {
		using (Session s = new Session("CompleteTutorial", "true")) {
			List<string> shows = s.Run(Launch, "show");
			Assert.Contains("readyObject: Open", shows[0]);
			Assert.DoesNotContain("waitObject", shows[0]);
			// The daily promotion request must be the last output before the first dump, so the
			// output is cut at the first index of Runner.ShowBegin.
			Assert.EndsWith("PlayHaven request daily_promotion", s.Output.Substring(0, s.Output.IndexOf(Runner.ShowBegin)).TrimEnd());
		}
	}

	[Fact]
	public void WatchingTheChestVideoShowsTheRewardAndTheChestWaits() {
		using (Session s = new Session("CompleteTutorial", "true")) {
			// RewardButton is clicked twice, yet exactly one video may be counted; the 610 s wait
			// is long enough for the chest to be ready again, as shows[1] asserts, and pause and
			// resume leave a RESUMED marker in the output.
			List<string> shows = s.Run(Launch, new[] { "click RewardButton", "wait 1" }, "show",
				new[] { "click RewardButton", "wait 610", "pause", "resume", "wait 3" }, "show");
			Assert.Equal(1, Count(s.Output, "Vungle incentivized video shown"));
			Assert.Contains("[rewardPanel]", shows[0]);
			Assert.Contains("waitObject: Wait", shows[0]);
			// The chest's timer runs on the device clock: ready again, and no reminder is left for it.
			Assert.Contains("readyObject: Open", shows[1]);
			// Only the output after the last RESUMED is searched, so a reminder scheduled before
			// the pause does not count.
			Assert.DoesNotContain("Treasure Chest", s.Output.Substring(s.Output.LastIndexOf("RESUMED")));
		}
	}

	[Fact]
	public void SpendingAHeartSchedulesTheRefillNotification() {
		using (Session s = new Session("CompleteTutorial", "true")) {
			s.Run(Launch, StartRound, "show");
			// Full hearts do not regenerate: 4 left after the spend gives one whole period of 480 s.
			string[] spent = s.Output.Substring(s.Output.IndexOf("Use Heart")).Split('\n');
			// spent[0] is the first Use Heart line itself; the next two lines show the old
			// notifications cleared before the new one is scheduled.
			Assert.Equal("LocalNotification cleared 0", spent[1]);
			// The time stamp is matched loosely because it depends on the clock.
			Assert.Matches(@"^LocalNotification in 480 s at [-0-9: ]+: Meow, Your Hearts are refilled\. Play Now!$", spent[2]);
		}
	}

	[Fact]
	public void NotificationsOffOnlyClears() {
		using (Session s = new Session("CompleteTutorial", "true", "isLocalNotification", "0")) {
			s.Run(Launch, StartRound, "show");
			Assert.Contains("Use Heart", s.Output);
			// Clearing still runs, twice in this run, but nothing is ever scheduled.
			Assert.Equal(2, Count(s.Output, "LocalNotification cleared 0"));
			Assert.DoesNotContain("LocalNotification in", s.Output);
		}
	}

	[Fact]
	public void GameCompleteOnceWithinThePeriodThenMoreGamesWithNoHeartLeft() {
		// A high level and score, only three hearts, and lastUpdate set to now so that no
		// regeneration time has passed.
		using (Session s = new Session("CompleteTutorial", "true", "level", "3", "score", "100000", "currentenergy", "3", "lastUpdate", DateTime.Now.ToString())) {
			// Run returns one dump per show; [0] is the only one, taken after a pause and resume
			// in the middle of the second round.
			string shown = s.Run(Launch, Round, StartRound, new[] { "wait 5", "pause", "resume" }, "show",
				new[] { "click ContinueButton", "wait 75", "click CloseResultButton", "wait 5" })[0];
			Assert.Equal(1, Count(s.Output, "PlayHaven request game_complete"));
			// The ad took the app to the background and back; the next round pauses as any round does.
			Assert.Equal(1, Count(s.Output, "RESUMED | while show Ads"));
			Assert.Equal(1, Count(s.Output, "PAUSED | while Playing"));
			Assert.Contains("[pausePanel]", shown);
			Assert.Equal(1, Count(s.Output, "Not Show Big ADS Android."));
			Assert.Equal(0, Count(s.Output, "PlayHaven request more_games"));
			// A second run in the same session starts again on the prefs the first run saved, and
			// takes the other ad path.
			s.Run(Launch, Round, "show");
			Assert.Equal(1, Count(s.Output, "PlayHaven request more_games"));
			Assert.Equal(0, Count(s.Output, "PlayHaven request game_complete"));
		}
	}

	[Fact]
	public void BuyingHeartsSendsTheShopEvent() {
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "10", "currentenergy", "1", "lastUpdate", DateTime.Now.ToString())) {
			// Ten diamonds and one heart are enough to buy the heart pack.
			s.Run(Launch, new[] { "click OpenHeartShopButton", "wait 1", "click heartPack/buyButton", "wait 2" }, "show");
			Assert.Equal(1, Count(s.Output, "Lumos Shop energypack"));
		}
	}

	[Fact]
	public void TheAdServicesRewardIsCreditedAndItsOfferEndsInTheStoresCancel() {
		using (Session s = new Session("CompleteTutorial", "true", "coin", "10")) {
			// The reward and offer commands inject an ad-service reward and an offer, and a show
			// follows each of them.
			List<string> shows = s.Run(Launch, "reward coin 50", "wait 2", "show", "offer pack_diamond_20 1", "wait 2", "show");
			Assert.Contains("coinLabel: 60", shows[0]);
			// The credit is saved to prefs as well as shown.
			Assert.Equal("60", s.Pref("coin"));
			Assert.Contains("buy Diamond", s.Output);
			// The store answers cancelled here, so the offer's diamonds never arrive and the label
			// reads 0 afterwards.
			Assert.Contains("Store: no store here; pack_diamond_20 x1 cancelled", s.Output);
			Assert.Contains("PlayHaven purchase resolution Cancel", s.Output);
			Assert.Contains("diamondLabel: 0", shows[1]);
		}
	}

	/// <summary>
	/// Only this test's own call makes the store answer paid, so it drives the start in this process: a diamond
	/// pack bought in the shop is credited. No other test runs the start in the test process.
	/// </summary>
	[Fact]
	public void APaidPurchaseCreditsTheDiamonds() {
		// A unique temp prefs file that holds only the tutorial flag; it is deleted in finally.
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(prefs, "{\"CompleteTutorial\":\"true\"}");
		Action<string> console = Host.Output;
		// Output is discarded while the runner works, and finally restores it even if an assertion
		// fails.
		Host.Output = line => { };
		try {
			Runner runner = new Runner(prefs, 1, Scenes.Main);
			// Set after the runner exists but before any command runs, and reset in finally so
			// that no later test sees a store that answers paid.
			Billing.Store.answersPaid = true;
			foreach (string command in Launch.Concat(new[] { "click OpenDiamondShopButton", "wait 1", "click diamond2/buyButton", "wait 1" })) {
				runner.Execute(command);
			}
			// 25 diamonds from a start of zero, all of them from the diamond2 pack.
			Assert.Contains("diamondLabel: 25", Runner.Show());
			// Read straight from PlayerPrefs, since there is no Session here to answer Pref.
			Assert.Equal("25", PlayerPrefs.GetString("diamond", ""));
		} finally {
			Billing.Store.answersPaid = false;
			Host.Output = console;
			File.Delete(prefs);
		}
	}
}
