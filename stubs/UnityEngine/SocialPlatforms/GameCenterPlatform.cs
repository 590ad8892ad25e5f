// Stand-in for UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform: only its achievement reset, which
// clears the progress the Social stand-in keeps.
using System;

namespace UnityEngine.SocialPlatforms.GameCenter {
	public class GameCenterPlatform {
		public static void ResetAllAchievements(Action<bool> callback) {
			Social.achievements.Clear();
			Debug.Log("Achievements reset");
			callback(true);
		}
	}
}
