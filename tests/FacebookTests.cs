/*
 * Runs the game in Facebook mode against a game server process that Serve launches on a free
 * loopback port and feeds a JSON data file of test users. Start builds a Session whose environment
 * points the game at that URL and that file. Tests call Serve before Start, passing either inline
 * users or the testusers.json copied beside the test assembly, and Serve hands any error code to
 * the server as --error. Each instance owns one data file; Dispose kills the server started last
 * and deletes the file, and xUnit's new instance per test keeps tests apart. MailTests reuses
 * these helpers through an instance of its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>
/// Facebook mode (log in and out, the rankings, last week's ranks, the daily reward and the server errors): the
/// start runs against the game server stand-in, started per test on a free loopback port, and the Facebook
/// stand-in's test users, copied to a temp file.
/// </summary>
public class FacebookTests : IDisposable {

	// Ann Lee (1001) plays with Ben Cole (1002); nothing pending.
	const string PlainUsers = "{\"user\":\"1001\",\"users\":[" +
		"{\"id\":\"1001\",\"name\":\"Ann Lee\",\"friends\":[\"1002\"],\"plays\":true,\"coin\":1200,\"diamond\":8,\"score\":45000,\"level\":3,\"percent\":40,\"energy\":3}," +
		"{\"id\":\"1002\",\"name\":\"Ben Cole\",\"friends\":[\"1001\"],\"plays\":true,\"coin\":3000,\"diamond\":2,\"score\":52000,\"level\":4,\"percent\":10,\"energy\":5}]}";

	/// <summary>
	/// Unique per instance, so no two instances share a data file; it is internal so that MailTests
	/// can read back the requests the game wrote.
	/// </summary>
	internal readonly string dataFile = Path.Combine(Path.GetTempPath(), "fb-" + Guid.NewGuid().ToString("N") + ".json");
	/// <summary>
	/// The process started by the last Serve call, or null if Serve was never called.
	/// </summary>
	Process server;

	/// <summary>A session in Facebook mode or not, pointed at the server and the data file.</summary>
	internal Session Start(string url, params string[] prefs) {
		// The prefs are key and value pairs; the two variables must be set before the session
		// runs, and a test may still change them after Start.
		Session s = new Session(prefs);
		s.Environment["GAME_SERVER_URL"] = url;
		s.Environment["GAME_FB_DATA"] = dataFile;
		return s;
	}

	/// <summary>Writes the data file (the example test users unless given) and starts the server on it; returns its URL.</summary>
	internal string Serve(string users = null, int error = 0) {
		// Overwrites the data file on every call; a null users value takes testusers.json from
		// beside the test assembly.
		File.WriteAllText(dataFile, users ?? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "testusers.json")));
		// Port 0 lets the OS pick a free port, which is read back and released so the server can
		// bind it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// Standard output is redirected so the listening line can be awaited; redirection requires
		// UseShellExecute false.
		ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		// ArgumentList passes each argument on its own, so temp paths with spaces stay whole.
		foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "GameServer.dll"), "--port", port.ToString(), "--data", dataFile, "--error", error.ToString() }) {
			info.ArgumentList.Add(arg);
		}
		ManualResetEventSlim listening = new ManualResetEventSlim();
		server = Process.Start(info);
		server.OutputDataReceived += (sender, e) => {
			// Other lines, and the null that ends the stream, are ignored.
			if (e.Data != null && e.Data.StartsWith("listening on")) {
				listening.Set();
			}
		};
		// The handler is already attached when reading begins, so the listening line cannot be
		// missed.
		server.BeginOutputReadLine();
		// Waits up to 20 s for the listening line; if it never comes, the test fails here rather
		// than later on a refused connection.
		Assert.True(listening.Wait(20000), "the game server stand-in did not start");
		return "http://127.0.0.1:" + port + "/";
	}

	public void Dispose() {
		// HasExited is checked so that a server that has already stopped is not killed.
		if (server != null && !server.HasExited) {
			server.Kill();
			// Waits for the exit so the data file is deleted only once the process is gone.
			server.WaitForExit();
		}
		File.Delete(dataFile);
	}

	[Fact]
	public void LoginShowsTheServersValuesAndRankingsAndLogoutReturnsToTheLocalOnes() {
		// The local prefs give 50 coins and 1 diamond, unlike the server's values for user 1001,
		// so each dump shows which source is in use.
		using (Session s = Start(Serve(PlainUsers), "CompleteTutorial", "true", "coin", "50", "diamond", "1")) {
			// Five dumps: before login, after login, on the global tab, on the friend tab, and
			// after logging out from the options.
			List<string> shows = s.Run("wait 2", "click StartButton", "wait 1", "show", "click LoginFacebookButton", "wait 2", "show",
				"click GlobalTab", "show", "click FriendTab", "show", "click OptionButton", "wait 1", "click LogoutFacebookButton", "wait 2", "show");
			Assert.Contains("coinLabel: 50", shows[0]);
			Assert.Contains("Log in with Facebook", shows[0]);
			// Offline, the countdown shows a dash for the days.
			Assert.Contains("dayObject: -D", shows[0]);

			Assert.Contains("[menuPanel]", shows[1]);
			Assert.Contains("coinLabel: 1,200", shows[1]);
			Assert.Contains("lvLabel: 3", shows[1]);
			Assert.Contains("hearts: 3/5", shows[1]);
			// Rankings run from the higher score down, with thousands separators, so the friend's
			// 52,000 comes above the player's 45,000.
			Assert.Contains("NameLabel: Ben Cole\n  ScorePointLabel: 52,000\n  NameLabel: Ann Lee\n  ScorePointLabel: 45,000", shows[1]);
			// Logged in, the countdown shows 0 to 6 days and two-digit hours.
			Assert.Matches("dayObject: [0-6]D\n  hourObject: [0-9]{2}H", shows[1]);
			Assert.DoesNotContain("Log in with Facebook", shows[1]);

			// Both tabs write the leaderboard's one heading.
			Assert.Contains("tournamentLabel: world ranking Ends in", shows[2]);
			Assert.DoesNotContain("weekly ranking", shows[2]);
			Assert.Contains("tournamentLabel: weekly ranking Ends in", shows[3]);
			Assert.DoesNotContain("world ranking", shows[3]);

			// Logging out brings back the local values and a local ranking that holds only Me.
			Assert.Contains("coinLabel: 50", shows[4]);
			Assert.Contains("NameLabel: Me", shows[4]);
			Assert.DoesNotContain("Ben Cole", shows[4]);
			Assert.Contains("dayObject: -D", shows[4]);
			// The logout is saved as the string "False".
			Assert.Equal("False", s.Pref("isConnected"));
		}
	}

	[Fact]
	public void AFirstLoginWithoutFriendsReachesTheMenuAndTheServerTakesTheLocalProgressWhateverTheName() {
		// User 1004 has no friends, does not play yet, and has a name with # and & in it.
		string users = "{\"user\":\"1004\",\"users\":[{\"id\":\"1004\",\"name\":\"Dan #4 & Co\",\"friends\":[],\"plays\":false}]}";
		using (Session s = Start(Serve(users), "CompleteTutorial", "true", "coin", "50", "level", "3")) {
			// No friend to invite: the first login goes on to the menu.
			List<string> shows = s.Run("wait 2", "click StartButton", "wait 1", "click LoginFacebookButton", "wait 2", "show");
			Assert.Contains("[menuPanel]", shows[0]);
			// The local coins and level survive the first login, so the server took them instead
			// of overwriting them.
			Assert.Contains("coinLabel: 50", shows[0]);
			Assert.Contains("lvLabel: 3", shows[0]);
		}
	}

	[Fact]
	public void LaunchShowsLastWeeksRanksThenTheDailyRewardThenTheMenu() {
		// With isConnected "True" the launch enters Facebook mode without a login click, so the
		// popups come before the menu.
		using (Session s = Start(Serve(), "CompleteTutorial", "true", "isConnected", "True")) {
			// Closes each popup in turn: last week's friend rank, then the global rank, then the
			// daily reward, and finally the invite list is skipped.
			List<string> shows = s.Run("wait 2", "click StartButton", "wait 1", "show", "click weeklyFriendPanel/closeButton", "wait 1", "show",
				"click weeklyGlobalPanel/closeButton", "wait 1", "show", "click dailyRewardPanel/closeButton", "wait 1", "show",
				"click SkipInviteButton", "wait 1", "show");
			Assert.Contains("[weeklyFriendPanel]\n  silverRank: silver", shows[0]);
			Assert.Contains("[weeklyGlobalPanel]\n  rankResult: 5", shows[1]);
			Assert.Contains("[dailyRewardPanel]\n  reward_on: day 2", shows[2]);
			// The menu is not yet up behind the daily reward.
			Assert.DoesNotContain("[menuPanel]", shows[2]);
			Assert.Contains("NameLabel: Dan Ford", shows[3]);
			// Day 2 credits 2000 coins on the server.
			Assert.Contains("[menuPanel]", shows[4]);
			Assert.Contains("coinLabel: 3,200", shows[4]);
			Assert.Contains("[mailPanel]", shows[4]);
			// The output records a post for user 1001.
			Assert.Contains("Facebook post /1001/swapcats:win", s.Output);
		}
	}

	/// <summary>
	/// Each code goes to the server as --error; the test checks the message and the page that the
	/// error button opens.
	/// </summary>
	[Theory]
	[InlineData(101, "under maintenance", "OpenURL fb://profile/")]
	[InlineData(105, "out of date", "OpenURL market://details?id=")]
	public void ServerDownOrClientOutOfDateShowsTheErrorWhoseButtonOpensThePage(int code, string message, string opened) {
		using (Session s = Start(Serve(null, code), "CompleteTutorial", "true", "isConnected", "True")) {
			List<string> shows = s.Run("wait 2", "show", "click errorButton", "wait 1", "show");
			Assert.Contains("[errorPanel]", shows[0]);
			Assert.Contains(message, shows[0]);
			// The output is split at the first ShowBegin, so the page must not have opened before
			// the button was clicked.
			Assert.DoesNotContain(opened, s.Output.Split(Runner.ShowBegin)[0]);
			Assert.Contains(opened, s.Output);
			Assert.DoesNotContain("[errorPanel]", shows[1]);
		}
	}

	[Fact]
	public void AFailedLoginLeavesTheOfflineMenuUsable() {
		using (Session s = Start(Serve(PlainUsers), "CompleteTutorial", "true", "coin", "50")) {
			// After Start the game is pointed at a data file that does not exist, so the login
			// cannot succeed.
			s.Environment["GAME_FB_DATA"] = dataFile + ".missing";
			List<string> shows = s.Run("wait 2", "click StartButton", "wait 1", "click LoginFacebookButton", "wait 2", "show");
			Assert.Contains("[menuPanel]", shows[0]);
			// Neither loading panel may be left up after the failed login.
			Assert.DoesNotContain("[loadingPanel]", shows[0]);
			Assert.DoesNotContain("[loadingMiniPanel]", shows[0]);
			Assert.Contains("coinLabel: 50", shows[0]);
			// NotEqual is used instead of Equal "False" because the pref may never have been
			// written.
			Assert.NotEqual("True", s.Pref("isConnected"));
		}
	}
}
