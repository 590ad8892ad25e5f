// Stand-in for UnityEngine.Social: the platform's social service served in-process, as Unity's own local
// platform does off-device: a local user who is authenticated when asked, the best score reported to each
// leaderboard and each achievement's last reported progress, kept for the run; a shown UI prints a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Social {
		static readonly LocalUser user = new LocalUser();
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		internal static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		public static ILocalUser localUser {
			get { return user; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			long best;
			if (user.authenticated && (!scores.TryGetValue(board, out best) || score > best)) {
				scores[board] = score;
			}
			Answer(callback, user.authenticated);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if (user.authenticated) {
				achievements[achievementID] = progress;
			}
			Answer(callback, user.authenticated);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) {
			callback(achievements.Select(a => (IAchievement)new Achievement(a.Key, a.Value)).ToArray());
		}

		public static void ShowLeaderboardUI() {
			Debug.Log("Leaderboard UI: " + List(scores.Select(s => s.Key + " " + s.Value)));
		}

		public static void ShowAchievementsUI() {
			Debug.Log("Achievement UI: " + List(achievements.Select(a => a.Key + " " + a.Value + "%")));
		}

		static string List(IEnumerable<string> entries) {
			string text = string.Join(", ", entries);
			return text.Length == 0 ? "(none)" : text;
		}

		static void Answer(Action<bool> callback, bool success) {
			if (callback != null) {
				callback(success);
			}
		}

		class LocalUser : ILocalUser {
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback) {
				authenticated = true;
				callback(true);
			}
		}

		class Achievement : IAchievement {
			public readonly string id;
			public readonly double percentCompleted;

			public Achievement(string id, double percentCompleted) {
				this.id = id;
				this.percentCompleted = percentCompleted;
			}
		}
	}
}
