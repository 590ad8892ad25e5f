// Stand-in for the Vungle Android plug-in: no ads here. Once init was called a video is always
// "available"; showing one prints a line and at once does what the device does around a video.
using UnityEngine;

public static class VungleAndroid
{
	static bool initialized;

	public static void init(string appId) {
		initialized = true;
		Debug.Log("Vungle init " + appId);
	}

	public static bool isVideoAvailable() {
		return initialized;
	}

	public static void displayIncentivizedAdvert(bool showCloseButtonOnIncentivized) {
		if(!initialized) {
			Debug.Log("Vungle: no video, init was not called");
			return;
		}
		Debug.Log("Vungle incentivized video shown");
		// The video is another screen: it starts, the app goes to the background, the video ends and the
		// app comes back. The start event comes first: the game's pause handler reads the flag it sets.
		VungleAndroidManager.RaiseAdStart();
		Host.ApplicationPause(true);
		VungleAndroidManager.RaiseAdEnd();
		Host.ApplicationPause(false);
	}

	// Pausing, resuming and the sound setting only matter to a playing video; there is none.
	public static void onPause() {
	}

	public static void onResume() {
	}

	public static void setSoundEnabled(bool isEnabled) {
	}
}
