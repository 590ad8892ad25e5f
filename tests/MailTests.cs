/*
 * Tests mail and hearts between Facebook friends by borrowing a FacebookTests instance for its
 * server, its data file and Start, and Dispose hands that instance back. Users loads
 * testusers.json and edits its JSON text: it can strip the last-week rank and daily reward fields
 * so that the launch goes straight to the menu and the mailbox, and it can append requests after
 * the existing ask. Requests reads the data file once the game has run and lists each app request
 * as from>to:data, so tests check what the game sent through the server. User 1001 is the player.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Facebook mode, mail and hearts between friends: the mailbox, sending and asking for hearts,
/// inviting friends. The server stand-in and the Facebook test users run per test through FacebookTests' helpers;
/// Ann Lee (1001) has a heart from Ben Cole (r1) and an ask from Cara Diaz (r2); Dan Ford and Eve Gray don't play.
/// </summary>
public class MailTests : IDisposable {

	/// <summary>
	/// A new instance per test, so each test gets its own server and data file.
	/// </summary>
	readonly FacebookTests fb = new FacebookTests();

	/// <summary>
	/// Ends 1 s after StartButton; each test adds its own steps and shows.
	/// </summary>
	static readonly string[] Launch = { "wait 2", "click StartButton", "wait 1" };

	/// <summary>The example test users, with extra requests; without last week's ranks and the daily reward
	/// unless asked, so the launch goes straight to the menu and the mail.</summary>
	static string Users(bool popups = false, string moreRequests = "") {
		string users = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "testusers.json"));
		if (!popups) {
			// Removes each of the three fields with its number, its comma and the whitespace after
			// it, such as "dailyreward": 2, and depends on there being a space after the colon in
			// the file.
			users = Regex.Replace(users, "\"(dailyreward|lastfriendrank|lastglobalrank)\": \\d+,\\s*", "");
		}
		// Extra requests go right after the ask whose message is Need your Help., so they must
		// begin with a comma; if that text is not found, nothing is added.
		return users.Replace("\"message\": \"Need your Help.\"}", "\"message\": \"Need your Help.\"}" + moreRequests);
	}

	Session Start() {
		// isConnected "True" puts the launch straight into Facebook mode.
		return fb.Start(fb.Serve(Users()), "CompleteTutorial", "true", "isConnected", "True");
	}

	/// <summary>The app requests in the data file, as "from>to:data".</summary>
	List<string> Requests() {
		// Read after Run returns, so it holds what the server saved; the JsonDocument is disposed
		// once the list is built.
		using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(fb.dataFile))) {
			return doc.RootElement.GetProperty("requests").EnumerateArray()
				.Select(r => r.GetProperty("from").GetString() + ">" + r.GetProperty("to").GetString() + ":" + r.GetProperty("data").GetString()).ToList();
		}
	}

	public void Dispose() {
		fb.Dispose();
	}

	[Fact]
	public void TheMailAtLaunchAcceptsTheHeartAndSendsOneBackToTheAsker() {
		using (Session s = Start()) {
			// Closes the mail shown at launch, reopens it from MailButton, accepts row r1 and then
			// answers ask r2; the buttons are named after request ids.
			List<string> shows = s.Run(Launch.Concat(new[] { "show", "click mailPanel/closeButton", "wait 1", "click MailButton", "wait 1", "click RedeemButtonr1", "wait 1", "show", "click SendBackButtonr2", "wait 1", "show" }).ToArray());
			Assert.Contains("[mailPanel]\n  NameLabel: Ben Cole\n  MessageLabel: Send You a Heart.\n  Label: Accept\n  NameLabel: Cara Diaz\n  MessageLabel: Need your Help.\n  Label: Send", shows[0]);
			Assert.Contains("mailNumMenuLabel: 2", shows[0]);
			// Three hearts before the heart is accepted and four after it.
			Assert.Contains("hearts: 3/5", shows[0]);

			Assert.DoesNotContain("Ben Cole\n  MessageLabel", shows[1]);
			Assert.Contains("mailNumMenuLabel: 1", shows[1]);
			Assert.Contains("hearts: 4/5", shows[1]);
			Assert.Contains("/redeemEnergy.php", s.Output);

			// Answering the last row closes the mailbox and hides the mail count on the menu.
			Assert.DoesNotContain("[mailPanel]", shows[2]);
			Assert.Contains("[menuPanel]", shows[2]);
			Assert.DoesNotContain("mailNumMenuLabel", shows[2]);
			// Accepting a heart sends nothing, so the send-back is the only request the game adds.
			Assert.Equal(new[] { "1001>1003:Give" }, Requests());
		}
	}

	[Fact]
	public void AcceptAllAnswersEveryRowAndTwoAsksFromOneFriendGetOneHeart() {
		// A second ask from 1003, as request r3, with the leading comma that Users needs.
		string secondAsk = ",{\"id\": \"r3\", \"from\": \"1003\", \"to\": \"1001\", \"data\": \"Ask\", \"message\": \"Need your Help.\"}";
		using (Session s = fb.Start(fb.Serve(Users(false, secondAsk)), "CompleteTutorial", "true", "isConnected", "True")) {
			List<string> shows = s.Run(Launch.Concat(new[] { "show", "click AcceptAllButton", "wait 1", "show" }).ToArray());
			// Two rows, not three, because both asks from 1003 share one row.
			Assert.Contains("mailNumLabel: 2", shows[0]);
			Assert.DoesNotContain("[mailPanel]", shows[1]);
			Assert.Contains("[menuPanel]", shows[1]);
			Assert.Contains("hearts: 4/5", shows[1]);
			// One Give goes to 1003 for both of its asks.
			Assert.Equal(new[] { "1001>1003:Give" }, Requests());
		}
	}

	[Fact]
	public void ASentHeartWaitsOutItsPeriodAndReachesTheFriendsMail() {
		using (Session s = Start()) {
			// Clicks the first friend row's button, then the same friend's button by id; the
			// second click is refused while the period runs.
			List<string> shows = s.Run(Launch.Concat(new[] { "click friend_s0000000000000000/SendHeartButton", "wait 1", "show", "click SendHeartButton1002" }).ToArray());
			// The button shows the time left, 60:00 or a few seconds less depending on timing.
			Assert.Matches("NameLabel: Ben Cole\n  ScorePointLabel: 52,000\n  buttonLabel: (60:00|59:5[0-9])", shows[0]);
			Assert.Contains("SendHeartButton1002 takes no click", s.Output);
			Assert.Contains("1001>1002:Give", Requests());
		}
		// Making 1002 the current user lets a second launch see the mailbox from the receiver's
		// side; the pattern matches the key with or without a space after the colon.
		File.WriteAllText(fb.dataFile, Regex.Replace(File.ReadAllText(fb.dataFile), "\"user\": ?\"1001\"", "\"user\":\"1002\""));
		// A server is started again on the saved file, so the sent heart is in it.
		using (Session s = fb.Start(fb.Serve(File.ReadAllText(fb.dataFile)), "CompleteTutorial", "true", "isConnected", "True")) {
			List<string> shows = s.Run(Launch.Concat(new[] { "show" }).ToArray());
			Assert.Contains("[mailPanel]\n  NameLabel: Ann Lee\n  MessageLabel: Send You a Heart.", shows[0]);
		}
	}

	[Fact]
	public void AskingForHeartsSendsARequestToTheFriends() {
		using (Session s = Start()) {
			s.Run(Launch.Concat(new[] { "click OpenHeartShopButton", "wait 1", "click heartShopPanel/AskHeartButton", "wait 1" }).ToArray());
			// Only requests from 1001 are compared: one Ask to each of 1002 to 1005, in that
			// order.
			Assert.Equal(new[] { "1001>1002:Ask", "1001>1003:Ask", "1001>1004:Ask", "1001>1005:Ask" }, Requests().Where(r => r.StartsWith("1001>")));
		}
	}

	[Theory]
	[InlineData(true, "coinLabel: 3,205")]
	[InlineData(false, "coinLabel: 3,200")]
	public void TheInvitePopupListsEveryFriendAndRewardsFiveCoinsForEachTicked(bool tickEve, string coins) {
		// Users(true) keeps the popups, so all three are closed before the invite list appears.
		using (Session s = fb.Start(fb.Serve(Users(true)), "CompleteTutorial", "true", "isConnected", "True")) {
			List<string> shows = s.Run(Launch.Concat(new[] { "click weeklyFriendPanel/closeButton", "wait 1", "click weeklyGlobalPanel/closeButton", "wait 1",
				"click dailyRewardPanel/closeButton", "wait 1", "show", tickEve ? "click Eve Gray/Checkbox" : "wait 0", "click SendInviteButton", "wait 3", "show" }).ToArray());
			Assert.Contains("[inviteFriendPanel]", shows[0]);
			foreach (string friend in new[] { "Ben Cole", "Cara Diaz", "Dan Ford", "Eve Gray" }) {
				Assert.Contains("NameLabel: " + friend, shows[0]);
			}
			Assert.DoesNotContain("[inviteFriendPanel]", shows.Last());
			Assert.Contains("[menuPanel]", shows.Last());
			// The daily reward brings the coins to 3,200, and ticking one friend adds 5 more.
			Assert.Contains(coins, shows.Last());
			// Invites go out as Ask requests to ticked friends only, so with none ticked nothing
			// is sent.
			Assert.Equal(tickEve ? new[] { "1001>1005:Ask" } : new string[0], Requests().Where(r => r.StartsWith("1001>")));
		}
	}
}
