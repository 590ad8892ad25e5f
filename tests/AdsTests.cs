using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Job 14: PlayHaven placements and rewards, the rewarded-video chest, analytics, local notifications.</summary>
public class AdsTests {

	static readonly string[] Launch = { "wait 2", "click StartButton", "wait 3" };
	static readonly string[] StartRound = { "click PlayButton", "wait 1", "click Play2Button", "wait 8" };
	static readonly string[] Round = { "click PlayButton", "wait 1", "click Play2Button", "wait 8", "wait 75", "click CloseResultButton", "wait 5" };

	static int Count(string output, string line) {
		return Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
	}

	[Fact]
	public void LaunchEndsWithDailyPromotionAndShowsTheChestReady() {
		using (Session s = new Session("CompleteTutorial", "true")) {
			List<string> shows = s.Run(Launch, "show");
			Assert.Contains("readyObject: Open", shows[0]);
			Assert.DoesNotContain("waitObject", shows[0]);
			Assert.EndsWith("PlayHaven request daily_promotion", s.Output.Substring(0, s.Output.IndexOf(Runner.ShowBegin)).TrimEnd());
		}
	}

	[Fact]
	public void WatchingTheChestVideoShowsTheRewardAndTheChestWaits() {
		using (Session s = new Session("CompleteTutorial", "true")) {
			List<string> shows = s.Run(Launch, new[] { "click RewardButton", "pause", "resume", "wait 1" }, "show");
			Assert.Contains("Vungle incentivized video shown", s.Output);
			Assert.Contains("[rewardPanel]", shows[0]);
			Assert.Contains("waitObject: Wait", shows[0]);
		}
	}

	[Fact]
	public void SpendingAHeartSchedulesTheRefillNotification() {
		using (Session s = new Session("CompleteTutorial", "true")) {
			s.Run(Launch, StartRound, "show");
			// Full hearts do not regenerate: 4 left after the spend gives one whole period of 480 s.
			string[] spent = s.Output.Substring(s.Output.IndexOf("Use Heart")).Split('\n');
			Assert.Equal("LocalNotification cleared 0", spent[1]);
			Assert.Matches(@"^LocalNotification in 480 s at [-0-9: ]+: Meow, Your Hearts are refilled\. Play Now!$", spent[2]);
		}
	}

	[Fact]
	public void NotificationsOffOnlyClears() {
		using (Session s = new Session("CompleteTutorial", "true", "isLocalNotification", "0")) {
			s.Run(Launch, StartRound, "show");
			Assert.Contains("Use Heart", s.Output);
			Assert.Equal(2, Count(s.Output, "LocalNotification cleared 0"));
			Assert.DoesNotContain("LocalNotification in", s.Output);
		}
	}

	[Fact]
	public void GameCompleteOnceWithinThePeriodThenMoreGamesWithNoHeartLeft() {
		using (Session s = new Session("CompleteTutorial", "true", "level", "3", "score", "100000", "currentenergy", "3", "lastUpdate", DateTime.Now.ToString())) {
			s.Run(Launch, Round, Round, "show");
			Assert.Equal(1, Count(s.Output, "PlayHaven request game_complete"));
			Assert.Equal(1, Count(s.Output, "Not Show Big ADS Android."));
			Assert.Equal(0, Count(s.Output, "PlayHaven request more_games"));
			s.Run(Launch, Round, "show");
			Assert.Equal(1, Count(s.Output, "PlayHaven request more_games"));
			Assert.Equal(0, Count(s.Output, "PlayHaven request game_complete"));
		}
	}

	[Fact]
	public void BuyingHeartsSendsTheShopEvent() {
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "10", "currentenergy", "1", "lastUpdate", DateTime.Now.ToString())) {
			s.Run(Launch, new[] { "click OpenHeartShopButton", "wait 1", "click heartPack/buyButton", "wait 2" }, "show");
			Assert.Equal(1, Count(s.Output, "Lumos Shop energypack"));
		}
	}

	/// <summary>
	/// The ad service's reward and purchase offer come from outside the game, and the chest's timer runs on the
	/// wall clock, so this drives the start in this process: it raises them through the PlayHaven stand-in and
	/// moves the chest's stamp back before a resume. Last, only this test's own call makes the store answer paid,
	/// and a diamond pack bought in the shop is credited. No other test runs the start in the test process.
	/// </summary>
	[Fact]
	public void AdRewardAndOfferReachTheGameTheChestIsReadyOnResumeAndAPaidPurchaseCredits() {
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(prefs, "{\"CompleteTutorial\":\"true\",\"coin\":\"10\",\"vungleLastUpdate\":\"" + DateTime.UtcNow + "\"}");
		List<string> output = new List<string>();
		Action<string> console = Host.Output;
		Host.Output = output.Add;
		try {
			Runner runner = new Runner(prefs, 1, Scenes.Main);
			foreach (string command in Launch) {
				runner.Execute(command);
			}
			Assert.Contains("waitObject: Wait", Runner.Show());
			PlayHaven.PlayHavenManager.instance.GiveReward("coin", 50);
			runner.Execute("wait 2");
			Assert.Contains("coinLabel: 60", Runner.Show());
			Assert.Equal("60", PlayerPrefs.GetString("coin", ""));

			// Billing answers unpaid: the diamond shop's purchase starts and no diamond is credited.
			PlayHaven.PlayHavenManager.instance.PresentPurchase("swapcats_diamond_20", 1);
			runner.Execute("wait 2");
			Assert.Contains("buy Diamond", output);
			Assert.Contains("Store: no store here; swapcats_diamond_20 x1 cancelled", output);
			Assert.Contains("PlayHaven purchase resolution Cancel", output);
			Assert.Contains("diamondLabel: 0", Runner.Show());

			PlayerPrefs.SetString("vungleLastUpdate", DateTime.UtcNow.AddSeconds(-600).ToString());
			foreach (string command in new[] { "pause", "resume", "wait 3" }) {
				runner.Execute(command);
			}
			Assert.Contains("readyObject: Open", Runner.Show());
			Assert.DoesNotContain("waitObject", Runner.Show());

			Billing.Store.answersPaid = true;
			foreach (string command in new[] { "click OpenDiamondShopButton", "wait 1", "click diamond2/buyButton", "wait 1" }) {
				runner.Execute(command);
			}
			Assert.Contains("diamondLabel: 25", Runner.Show());
			Assert.Equal("25", PlayerPrefs.GetString("diamond", ""));
		} finally {
			Billing.Store.answersPaid = false;
			Host.Output = console;
			File.Delete(prefs);
		}
	}
}
