// Stand-in for UnityEngine.SocialPlatforms.IAchievement: an achievement Social.LoadAchievements hands back;
// the game reads none of its members.
namespace UnityEngine.SocialPlatforms {
	public interface IAchievement {
	}
}
