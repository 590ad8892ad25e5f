/*
 * Checks the Facebook-connected flows against a server that FacebookTests starts for each test and
 * this class disposes. The flows are the power-up offer before a round and its coin charge, the
 * score posted after an Auto-Play round, share buttons on popups, and the Open Graph posts the
 * program logs. Users builds the server's JSON for two mutual friends with an optional suffix
 * spliced into the first user, and Offer builds one such suffix. Each test starts a Session
 * through fb.Start with connected prefs, then checks both the shows and s.Output, where posts and
 * server replies are printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Facebook mode, the rest: the power-up offer before a round, the score sent after it,
/// the share buttons, the Open Graph achievements and power-up triggers. The server stand-in runs per test
/// through FacebookTests' helpers.
/// </summary>
public class ShareTests : IDisposable {

	/// <summary>
	/// xUnit builds a new ShareTests for each test, so every test gets its own helper and server,
	/// released in Dispose.
	/// </summary>
	readonly FacebookTests fb = new FacebookTests();

	/// <summary>
	/// Unlike RoundTests' ToShop, this waits 1 s rather than 2 after StartButton.
	/// </summary>
	static readonly string[] ToShop = { "wait 2", "click StartButton", "wait 1", "click PlayButton", "wait 1" };
	// From the round's start: Auto-Play to the end, the result's count-up and the score's reply.
	static readonly string[] Round = { "click AutoPlay", "wait 90" };

	/// <summary>Ann Lee (1001) and her friend Ben Cole; the offer and the extra fields of hers are given.</summary>
	static string Users(string ann = "") {
		// The extra text is placed just before the first user's closing brace, so it must begin
		// with a comma, as Offer's does. Left empty, it gives a user with no extra fields.
		return "{\"user\":\"1001\",\"users\":[" +
			"{\"id\":\"1001\",\"name\":\"Ann Lee\",\"friends\":[\"1002\"],\"plays\":true,\"coin\":1200,\"diamond\":8,\"score\":45000,\"level\":3,\"percent\":90,\"energy\":3" + ann + "}," +
			"{\"id\":\"1002\",\"name\":\"Ben Cole\",\"friends\":[\"1001\"],\"plays\":true,\"coin\":3000,\"diamond\":2,\"score\":52000,\"level\":4,\"percent\":10,\"energy\":5}]}";
	}

	static string Offer(int price) {
		// A price of 0 is shown as a free offer and any other price as a coin discount, as the
		// Theory rows check.
		return ",\"bonuspowerup\":{\"powerupid\":\"powerup_hint\",\"type\":\"coin\",\"price\":" + price + "}";
	}


	/// <summary>
	/// Disposing the helper ends its server.
	/// </summary>
	public void Dispose() {
		fb.Dispose();
	}

	/// <summary>
	/// Each row gives the offer price, the button clicked, whether the hint reaches the board and
	/// the coin label afterwards. Example: price 500 with GetDiscountButton takes the user's 1,200
	/// coins to 700, while rejecting it keeps 1,200.
	/// </summary>
	[Theory]
	[InlineData(0, "GetFreeButton", true, "1,200")]
	[InlineData(500, "GetDiscountButton", true, "700")]
	[InlineData(500, "RejectDiscountButton", false, "1,200")]
	public void TheOfferBeforeTheRoundIsTakenFreeBoughtOrRejectedThenTheRoundStarts(int price, string button, bool granted, string coins) {
		using (Session s = fb.Start(fb.Serve(Users(Offer(price))), "CompleteTutorial", "true", "isConnected", "True")) {
			// The 8 s wait covers the heart and loading steps until the offer panel appears in
			// shows[0]. shows[1] comes 0.5 s after the choice, and shows[2] a second later at
			// Ready or Go.
			List<string> shows = s.Run(ToShop, "click Play2Button", "wait 8", "show", "click " + button, "wait 0.5", "show", "wait 1", "show");
			Assert.Contains("[freePowerUpPanel]\n  panel1: Hint\n", shows[0]);
			Assert.Contains(price == 0 ? "freePanel: Free!" : "priceLabel: 500\n  coinIcon: coins", shows[0]);
			Assert.DoesNotContain("[freePowerUpPanel]", shows[1]);
			Assert.Equal(granted, shows[1].Contains("titlepowerup_1(Clone): Hint"));
			Assert.Matches("readyImage: Ready|goImage: Go!", shows[2]);
			Assert.Contains("coinPlayLabel: " + coins, shows[2]);
			// The discount is charged on the server too; the offer is used up by the round.
			Assert.Equal(button == "GetDiscountButton", s.Output.Contains("GetDiscount Completed"));
			// A second Run in the same session reuses the prefs file, like a restart on one
			// device. The coins must persist and the used offer must not return.
			shows = s.Run(ToShop, "show", "click Play2Button", "wait 8", "show");
			Assert.Contains("coinLabel: " + coins, shows[0]);
			Assert.DoesNotContain("[freePowerUpPanel]", shows[1]);
		}
	}

	[Fact]
	public void TooFewCoinsForTheDiscountOpensTheCoinShop() {
		// A 5000-coin discount is more than the user's 1,200 coins.
		using (Session s = fb.Start(fb.Serve(Users(Offer(5000))), "CompleteTutorial", "true", "isConnected", "True")) {
			List<string> shows = s.Run(ToShop, "click Play2Button", "wait 8", "click GetDiscountButton", "wait 1", "show");
			Assert.Contains("[coinShopPanel]", shows[0]);
			// The coin shop opens over the offer panel, which stays open, and no coins are taken.
			Assert.Contains("[freePowerUpPanel]", shows[0]);
			Assert.Contains("coinLabel: 1,200", shows[0]);
		}
	}

	[Fact]
	public void TheRoundsScoreGoesToTheServerAndItsReplyUpdatesTheRankingAndPopsUpHighScoreAndLevelUp() {
		// The hint bought at the shop: its trigger is posted, and the same hint is not offered again for free.
		using (Session s = fb.Start(fb.Serve(Users(Offer(0))), "CompleteTutorial", "true", "isConnected", "True")) {
			// Run flattens the Round array, so its Auto-Play and 90 s wait finish the round and
			// the score's reply before the next show.
			List<string> shows = s.Run(ToShop, "click CheckboxHint", "click Play2Button", "wait 8", "show", "wait 4",
				Round, "show", "click CloseHighScore", "wait 2", "show", "click levelUpPanel/ShareButton", "pause", "resume", "wait 2",
				"click SkipReviewButton", "wait 2", "show");
			Assert.DoesNotContain("[freePowerUpPanel]", shows[0]);
			Assert.Contains("Facebook post /1001/swapcats:trigger powerup=https://swapcats.example/og/powerup.php?powerup=powerup_hint", s.Output);
			// The old high score is the first user's stored 45000, formatted with a separator.
			Assert.Matches("\\[highScorePanel\\]\n  Label: Share\n  newHighScoreResult: [0-9,]+\n  oldHighScoreResult: 45,000", shows[1]);
			Assert.Matches("Facebook post /1001/scores score=[0-9]+", s.Output);
			Assert.Contains("[levelUpPanel]", shows[2]);
			// LV.4 is one above the level 3 the server gave the user.
			Assert.Contains("Label: Share\n  lvLabelResult: LV.4", shows[2]);
			Assert.Contains("Facebook post /1001/swapcats:reach level=https://swapcats.example/og/levelup.php?reachLevel=4", s.Output);
			Assert.Contains("Facebook feed post by 1001: Level Up! - I reached level 4.", s.Output);
			// The server's ranking: Ann Lee is first now; the stat bar has her new level.
			Assert.Matches("NameLabel: Ann Lee\n  ScorePointLabel: [0-9,]+\n  NameLabel: Ben Cole\n  ScorePointLabel: 52,000", shows[3]);
			Assert.Contains("lvLabel: 4", shows[3]);
		}
	}

	[Fact]
	public void ShareOnLastWeeksMedalPostsToTheFeedAndClosesThePopupOnReturnWithTheAchievementsPosted() {
		// The suffix gives a last friend rank of 1 and a last global rank of 3, which appear as
		// the gold and bronze panels.
		using (Session s = fb.Start(fb.Serve(Users(",\"lastfriendrank\":1,\"lastglobalrank\":3")), "CompleteTutorial", "true", "isConnected", "True")) {
			// Each share is followed by pause and resume, the app going to the background and
			// back, which closes that popup.
			List<string> shows = s.Run("wait 2", "click StartButton", "wait 1", "show", "click weeklyFriendPanel/ShareButton", "pause", "resume", "wait 1", "show",
				"click weeklyGlobalPanel/ShareButton", "pause", "resume", "wait 1", "show");
			Assert.Contains("[weeklyFriendPanel]\n  goldRank: gold\n  Label: Share", shows[0]);
			Assert.Contains("Facebook post /1001/swapcats:win weekly_prize=https://swapcats.example/og/weekly_prize.php?opengraph=friend_weekly&rank=1", s.Output);
			Assert.Contains("Facebook feed post by 1001: Got Gold Medal - I got gold medal in weekly tournament.", s.Output);
			Assert.Contains("[weeklyGlobalPanel]\n  bronzeRank: bronze\n  Label: Share", shows[1]);
			Assert.Contains("Facebook feed post by 1001: Got Bronze Trophy - I got bronze trophy in world tournament.", s.Output);
			Assert.Contains("[menuPanel]", shows[2]);
			Assert.Contains("Facebook post /1001/achievements achievement=https://swapcats.example/og/achievements/swapcats_first_medal.php", s.Output);
			Assert.Contains("Facebook post /1001/achievements achievement=https://swapcats.example/og/achievements/swapcats_first_trophy.php", s.Output);
		}
	}

	[Fact]
	public void OfflineTheShareButtonHidesAndPostsNothingAndAfterALoginItComesBackAndSharesTheHighScore() {
		// Without the isConnected pref the session starts offline, with 500 coins to pay for
		// nothing extra.
		using (Session s = fb.Start(fb.Serve(Users()), "CompleteTutorial", "true", "level", "3", "coin", "500")) {
			List<string> shows = s.Run(ToShop, "click Play2Button", "wait 12", Round, "show", "click highScorePanel/ShareButton",
				"click CloseHighScore", "wait 2", "click OptionButton", "wait 1", "click LoginFacebookButton", "wait 3", "click PlayButton", "wait 1",
				"click Play2Button", "wait 12", Round, "show", "click highScorePanel/ShareButton", "pause", "resume", "wait 2", "show");
			Assert.Contains("[highScorePanel]\n  newHighScoreResult:", shows[0]);
			Assert.Contains("highScorePanel/ShareButton takes no click", s.Output);
			// Everything printed before the login line belongs to the offline part, where no post
			// or feed line may appear.
			string offline = s.Output.Split("Facebook login as")[0];
			Assert.DoesNotContain("Facebook post", offline);
			Assert.DoesNotContain("Facebook feed", offline);
			Assert.Contains("[highScorePanel]\n  Label: Share\n  newHighScoreResult: ", shows[1]);
			Assert.Matches("Facebook feed post by 1001: High Score! - I got new high score [0-9,]+\\.", s.Output);
			// Back from the share, the popup is closed: the level-up comes next.
			Assert.DoesNotContain("[highScorePanel]", shows[2]);
			Assert.Contains("[levelUpPanel]", shows[2]);
		}
	}
}
