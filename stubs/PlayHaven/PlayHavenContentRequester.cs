// Stand-in for the PlayHaven SDK's content requester component: Request() prints the placement it
// would show; no ad is shown.
using UnityEngine;

namespace PlayHaven
{
	public class PlayHavenContentRequester : MonoBehaviour
	{
		public string placement;

		public void Request() {
			Debug.Log("PlayHaven request " + placement);
		}
	}
}
