/*
 * Drives the game's start program through a Session seeded with prefs and checks the text blocks
 * that each `show` printed, in order. ToShop leads from launch to the power-up shop, and ToPlay
 * extends it to a round whose timer is running. Each test appends its own commands and indexes the
 * returned shows by position. Timer, Grid and Hand parse a show block, and MakesLine decides from
 * the parsed board whether a tap should score, so the tap test can pick one cell that misses and
 * one that clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Start a round from the power-up shop, play it by taps or Auto-Play, pause and leave it.</summary>
public class RoundTests {

	/// <summary>
	/// Session reads these as key, value pairs. The 5000 coins are why the first test expects 4,950
	/// after the 50-coin hint.
	/// </summary>
	static readonly string[] Prefs = { "CompleteTutorial", "true", "coin", "5000", "diamond", "10", "level", "3" };
	/// <summary>
	/// Ends on the power-up panel, 1 s after PlayButton, with no round started yet.
	/// </summary>
	static readonly string[] ToShop = { "wait 2", "click StartButton", "wait 2", "click PlayButton", "wait 1" };
	// From the shop's play button: 2 s heart, 4 s loading, then Ready and Go; the timer runs after 10 s.
	static readonly string[] ToPlay = ToShop.Concat(new[] { "click Play2Button", "wait 12" }).ToArray();

	/// <summary>
	/// Timing after the Play2Button click: shows[1] at 1 s, shows[2] at 6.5 s, shows[3] at 8 s,
	/// shows[4] at 9.5 s and shows[5] at 12.5 s. These fall in the heart, loading, Ready, Go and
	/// running-timer stages asserted below.
	/// </summary>
	[Fact]
	public void PlayPaysForThePowerUpSpendsAHeartThenLoadingBannerReadyGoAndTheTimerRuns() {
		using (Session s = new Session(Prefs)) {
			List<string> shows = s.Run(ToShop, "show", "click CheckboxHint", "click Play2Button", "wait 1", "show",
				"wait 5.5", "show", "wait 1.5", "show", "wait 1.5", "show", "wait 3", "show");
			Assert.Contains("[powerUpPanel]", shows[0]);
			Assert.Contains("hintPriceLabel: 50", shows[0]);
			Assert.Contains("LockLabel: Time: level 5", shows[0]);
			Assert.Contains("hearts: 5/5", shows[0]);
			Assert.Contains("coinLabel: 4,950", shows[1]);
			Assert.Contains("hearts: 4/5", shows[1]);
			Assert.Contains("[Board]", shows[2]);
			Assert.Contains("titlepowerup_1(Clone): Hint", shows[2]);
			Assert.Contains("readyImage: Ready", shows[3]);
			Assert.Contains("goImage: Go!", shows[4]);
			// At Go the timer still reads the full 60. Three seconds later, anything from 55 to 59
			// is accepted to allow for timing slack.
			Assert.Equal(60, Timer(shows[4]));
			Assert.InRange(Timer(shows[5]), 55, 59);
		}
	}

	[Fact]
	public void TooFewCoinsOpensTheCoinShopAndClosingTheShopReturnsToTheMenu() {
		// Ten coins are below the 50-coin hint price, so Play opens the coin shop and spends no
		// heart.
		using (Session s = new Session("CompleteTutorial", "true", "coin", "10", "level", "3")) {
			List<string> shows = s.Run(ToShop, "click CheckboxHint", "click Play2Button", "wait 1", "show",
				"click ClosePowerUpButton", "wait 1", "show");
			Assert.Contains("[coinShopPanel]", shows[0]);
			Assert.Contains("coinLabel: 10", shows[0]);
			Assert.Contains("hearts: 5/5", shows[0]);
			Assert.Contains("[menuPanel]", shows[1]);
			Assert.DoesNotContain("[powerUpPanel]", shows[1]);
		}
	}

	[Fact]
	public void ATapThatMakesNoLineOnlyMissesATapThatMakesOneClearsItAndScores() {
		using (Session s = new Session(Prefs)) {
			// A half-second wait after each tap lets the board settle before the next show.
			List<string> shows = s.Run(ToPlay, "show", "tap 0 0", "wait 0.5", "show", "tap 5 2", "wait 0.5", "show");
			string[] grid = Grid(shows[0]);
			// The seeded board: the hand cat makes a line at 5 2 and none at 0 0.
			Assert.False(MakesLine(grid, Hand(shows[0]), 0, 0));
			Assert.True(MakesLine(grid, Hand(shows[0]), 5, 2));
			// A tap that makes no line leaves all seven rows and the zero score unchanged.
			Assert.Equal(grid, Grid(shows[1]));
			Assert.Contains("scoreLabel: 0", shows[1]);
			Assert.NotEqual(grid, Grid(shows[2]));
			Assert.DoesNotContain("scoreLabel: 0", shows[2]);
		}
	}

	[Fact]
	public void AutoPlaySwapsByItselfStartsFeverAndPassingTheLadderPaysCoins() {
		// The expected 5,010 coins are ten more than the 5,000 in Prefs, and no power-up is
		// bought.
		using (Session s = new Session(Prefs.Concat(new[] { "score", "100" }).ToArray())) {
			List<string> shows = s.Run(ToPlay, "click AutoPlay", "wait 6", "show");
			Assert.Contains("Auto-Play:ON", shows[0]);
			Assert.DoesNotContain("scoreLabel: 0", shows[0]);
			Assert.Contains("feverFrame: Fever!", shows[0]);
			Assert.Contains("coinPlayLabel: 5,010", shows[0]);
		}
	}

	[Fact]
	public void PauseFreezesTimerAndTapsContinueResumesMainMenuKeepsTheHeartSpent() {
		using (Session s = new Session(Prefs)) {
			List<string> shows = s.Run(ToPlay, "click PauseButton", "show", "tap 5 2", "wait 3", "show",
				"click ContinueButton", "wait 2", "show", "click PauseButton", "wait 1", "click MainMenuButton", "wait 2", "show");
			Assert.Contains("[pausePanel]", shows[0]);
			// The tap and 3 s wait made while paused must change neither the timer nor the board.
			Assert.Equal(Timer(shows[0]), Timer(shows[1]));
			Assert.Equal(Grid(shows[0]), Grid(shows[1]));
			Assert.DoesNotContain("[pausePanel]", shows[2]);
			Assert.True(Timer(shows[2]) < Timer(shows[1]));
			Assert.Contains("[menuPanel]", shows[3]);
			Assert.DoesNotContain("[Board]", shows[3]);
			// The heart spent when the round started stays spent after leaving to the menu.
			Assert.Contains("hearts: 4/5", shows[3]);
		}
	}

	[Fact]
	public void ThePKeyResumesAPausedRound() {
		using (Session s = new Session(Prefs)) {
			List<string> shows = s.Run(ToPlay, "click PauseButton", "show", "key P", "wait 2", "show");
			Assert.Contains("[pausePanel]", shows[0]);
			Assert.DoesNotContain("[pausePanel]", shows[1]);
			Assert.True(Timer(shows[1]) < Timer(shows[0]));
		}
	}

	static int Timer(string show) {
		// Takes the first timerLabel number. If a show has none, the group value is empty,
		// int.Parse throws and the test fails.
		return int.Parse(Regex.Match(show, @"timerLabel: (\d+)").Groups[1].Value);
	}

	static string[] Grid(string show) {
		string[] lines = show.Split('\n');
		int board = Array.IndexOf(lines, "[Board]");
		Assert.True(board >= 0, "no board in\n" + show);
		// Takes the seven lines after the [Board] header, trimmed so comparisons ignore
		// indentation. If the show has fewer lines, the array is just shorter.
		return lines.Skip(board + 1).Take(7).Select(line => line.Trim()).ToArray();
	}

	static string Hand(string show) {
		// Takes the first non-space character after "hand: ", upper-cased, because MakesLine
		// upper-cases board cells too and so ignores letter case.
		return Regex.Match(show, @"hand: (\S)").Groups[1].Value.ToUpper();
	}

	/// <summary>Whether the hand colour put at that cell makes a line of three or more.</summary>
	static bool MakesLine(string[] grid, string hand, int row, int column) {
		// True only for a cell inside the 7 by 7 board whose space-separated token matches the
		// hand. Stepping off the board ends each walk below.
		Func<int, int, bool> same = (r, c) => r >= 0 && r < 7 && c >= 0 && c < 7 && grid[r].Split(' ')[c].ToUpper() == hand;
		int across = 0, down = 0;
		// Counts matching neighbours outward in each of four directions. Example: hand B, row "B B
		// R ..." at column 2 gives two on the left, so across is 2.
		for (int c = column - 1; same(row, c); c--) {
			across++;
		}
		for (int c = column + 1; same(row, c); c++) {
			across++;
		}
		for (int r = row - 1; same(r, column); r--) {
			down++;
		}
		for (int r = row + 1; same(r, column); r++) {
			down++;
		}
		// Two neighbours in one direction plus the placed cell make three. Across and down are not
		// added together, so one neighbour each way in an L shape does not count.
		return across >= 2 || down >= 2;
	}
}
