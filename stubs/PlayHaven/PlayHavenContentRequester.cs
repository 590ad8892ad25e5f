// Stand-in for the PlayHaven SDK's content requester component: Request() prints the placement. An
// interstitial placement is shown as a full-screen ad is: the app goes to the background on the next
// frame and comes back when the ad closes, on the frame after.
using System.Collections;
using UnityEngine;

namespace PlayHaven
{
	public class PlayHavenContentRequester : MonoBehaviour
	{
		public string placement;
		public bool interstitial;

		public void Request() {
			Debug.Log("PlayHaven request " + placement);
			if(interstitial) {
				StartCoroutine(Show());
			}
		}

		IEnumerator Show() {
			yield return null;
			Host.ApplicationPause(true);
			yield return null;
			Host.ApplicationPause(false);
		}
	}
}
