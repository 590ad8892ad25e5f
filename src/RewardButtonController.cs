using UnityEngine;

/// <summary>
/// The rewarded-video chest button. It shows whether the chest is ready from VungleDravetiaManager's
/// timer each time the menu shows it; a tap on a ready chest plays the video, which takes the app to
/// the background; back from it, it restarts that timer and shows the reward panel.
/// </summary>
public class RewardButtonController : MonoBehaviour {

	public GameObject readyObject;
	public GameObject waitObject;

	void Start() {
		VungleDravetiaManager.Init(OnVideoStart);
	}

	void OnEnable() {
		UpdateRewardTime();
	}

	void OnClick() {
		if (VungleDravetiaManager.GetTime() >= VungleDravetiaManager.period) {
			VungleDravetiaManager.OpenVungle();
		}
	}

	void OnVideoStart() {
		GemStatic.gameController.isPauseWhileWatchVideo = true;
	}

	public void UpdateRewardTime() {
		bool isReady = VungleDravetiaManager.GetTime() >= VungleDravetiaManager.period;
		NGUITools.SetActive(readyObject, isReady);
		NGUITools.SetActive(waitObject, !isReady);
	}

	public void ResumeVideo() {
		GemStatic.gameController.isPauseWhileWatchVideo = false;
		VungleDravetiaManager.ResetTimeAfterWatched();
		UpdateRewardTime();
		GemStatic.gameController.ShowReward();
	}
}
