// Stand-in for UnityEngine.SocialPlatforms.IAchievement: only the type is used so far.
namespace UnityEngine.SocialPlatforms {
	public interface IAchievement {
	}
}
