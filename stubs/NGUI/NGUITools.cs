// Stand-in for NGUI's NGUITools: shows/hides objects and keeps the UI sound volume; no sound is played.
using UnityEngine;

public static class NGUITools {
	static float mSoundVolume = 1f;

	public static float soundVolume {
		get { return mSoundVolume; }
		set { mSoundVolume = value; }
	}

	public static void SetActive(GameObject go, bool state) {
		if (go != null) {
			go.SetActive(state);
		}
	}
}
