/*
 * Checks hearts, their countdown and the heart, coin and diamond shops from the main menu. Each
 * test checks both the shows and what s.Pref reads from the prefs file after the run, so the
 * displayed and stored counts must agree. Has matches a whole trimmed line, so "coinLabel: 100"
 * will not match "coinLabel: 1000". Timer reads the first heart countdown text. Tests seed
 * currentenergy, diamond, coin or time prefs to set up each case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>Hearts and their regeneration, the heart shop, the coin shop, the diamond shop.</summary>
public class ShopTests {

	static readonly string[] Menu = { "wait 2", "click StartButton", "wait 2" };

	static bool Has(string show, string line) {
		return show.Split('\n').Any(l => l.Trim() == line);
	}

	static string Timer(string show) {
		// Substring(13) drops the 13-character "heartTimer1: " prefix. First throws if the show
		// has no such line.
		return show.Split('\n').Select(l => l.Trim()).First(l => l.StartsWith("heartTimer1: ")).Substring(13);
	}

	[Fact]
	public void HeartShopSellsFiveHeartsForFiveDiamonds() {
		// Two hearts and ten diamonds, enough for the five-diamond pack.
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "10", "currentenergy", "2")) {
			List<string> shows = s.Run(Menu, "click OpenHeartShopButton", "wait 1", "show", "click heartPack/buyButton", "wait 1", "show");
			Assert.Contains("[heartShopPanel]", shows[0]);
			Assert.True(Has(shows[0], "hearts: 2/5"));
			Assert.DoesNotContain("[heartShopPanel]", shows[1]);
			Assert.True(Has(shows[1], "diamondLabel: 5"));
			Assert.True(Has(shows[1], "hearts: 5/5"));
			Assert.True(Has(shows[1], "heartLabel1: +2"));
			Assert.Equal("5", s.Pref("diamond"));
			// Buying five hearts on top of two stores 7. The display caps at 5/5, and heartLabel1
			// shows the two above the cap.
			Assert.Equal("7", s.Pref("currentenergy"));
		}
	}

	[Fact]
	public void CountdownGivesTheSpentHeartBackAndTheStoredCountAgrees() {
		using (Session s = new Session("CompleteTutorial", "true", "currentenergy", "4")) {
			// After 480 s, the countdown that read 07:5x at the start has run out and the fifth
			// heart is back.
			List<string> shows = s.Run(Menu, "show", "wait 480", "show");
			Assert.True(Has(shows[0], "hearts: 4/5"));
			Assert.StartsWith("07:5", Timer(shows[0]));
			Assert.True(Has(shows[1], "hearts: 5/5"));
			// The offline store counted the same time, so the next start and a reload agree.
			shows = s.Run(Menu, "show");
			Assert.True(Has(shows[0], "hearts: 5/5"));
			Assert.Equal("5", s.Pref("currentenergy"));
		}
	}

	[Fact]
	public void LaunchCountsTheWallClockTimeSinceTheLastUpdate() {
		// 490 s ago, in local time text, is one 480 s countdown as in the test above plus 10 s. So
		// 3 hearts become 4 and the next countdown already reads 07:xx.
		string before = DateTime.Now.AddSeconds(-490).ToString();
		using (Session s = new Session("CompleteTutorial", "true", "currentenergy", "3", "offset", "0", "lastUpdate", before)) {
			List<string> shows = s.Run(Menu, "show");
			Assert.True(Has(shows[0], "hearts: 4/5"));
			Assert.StartsWith("07:", Timer(shows[0]));
			Assert.Equal("4", s.Pref("currentenergy"));
		}
	}

	[Fact]
	public void CoinShopExchangesThreeDiamondsForThreeThousandCoinsAndLeavesTheHeartTimer() {
		// 100 coins plus 3,000 gives 3,100, and 10 diamonds minus 3 leaves 7.
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "10", "coin", "100", "currentenergy", "4")) {
			List<string> shows = s.Run(Menu, "click OpenCoinShopButton", "wait 1", "show", "click coin1/buyButton", "wait 1", "show");
			Assert.True(Has(shows[0], "amountLabel: 3,000"));
			Assert.True(Has(shows[0], "priceLabel: 3 diamonds"));
			Assert.True(Has(shows[0], "amountLabel: 168,000"));
			Assert.DoesNotContain("[coinShopPanel]", shows[1]);
			Assert.True(Has(shows[1], "coinLabel: 3,100"));
			Assert.True(Has(shows[1], "diamondLabel: 7"));
			// The exchange reply carries no heart fields: the countdown runs on from 08:00, not from 10:00.
			Assert.StartsWith("07:5", Timer(shows[1]));
			Assert.Equal("3100", s.Pref("coin"));
		}
	}

	[Fact]
	public void WithoutDiamondsEachBuyOpensTheDiamondShopAndChangesNothing() {
		// With no diamonds, both buys should fail.
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "0", "coin", "100", "currentenergy", "2")) {
			List<string> shows = s.Run(Menu, "click OpenHeartShopButton", "wait 1", "click heartPack/buyButton", "wait 1", "show",
				"click OpenCoinShopButton", "wait 1", "click coin1/buyButton", "wait 1", "show");
			// Both shows must have only the diamond shop open and the original hearts and coins.
			foreach (string show in shows) {
				Assert.Contains("[diamondShopAndroidPanel]", show);
				Assert.DoesNotContain("[heartShopPanel]", show);
				Assert.DoesNotContain("[coinShopPanel]", show);
				Assert.True(Has(show, "hearts: 2/5"));
				Assert.True(Has(show, "coinLabel: 100"));
			}
			Assert.Equal("0", s.Pref("diamond"));
			Assert.Equal("100", s.Pref("coin"));
		}
	}

	[Fact]
	public void DiamondPurchaseEndsUnpaidWithNothingAddedAndTheShopCloses() {
		using (Session s = new Session("CompleteTutorial", "true", "diamond", "2")) {
			// The buy is made in the diamond shop, then that shop's close button is clicked.
			List<string> shows = s.Run(Menu, "click OpenDiamondShopButton", "wait 1", "show", "click diamond2/buyButton", "wait 1", "show",
				"click diamondShopAndroidPanel/closeButton", "wait 1", "show");
			Assert.True(Has(shows[0], "priceLabel: $1.99"));
			// The purchase log shows the pack ended as cancelled, and shows[1] checks that no
			// loading panel is left behind.
			Assert.Contains("pack_diamond_25 x1 cancelled", s.Output);
			Assert.Contains("[diamondShopAndroidPanel]", shows[1]);
			Assert.DoesNotContain("[loadingMiniPanel]", shows[1]);
			Assert.True(Has(shows[1], "diamondLabel: 2"));
			Assert.DoesNotContain("[diamondShopAndroidPanel]", shows[2]);
			Assert.Equal("2", s.Pref("diamond"));
		}
	}
}
