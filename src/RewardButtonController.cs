using UnityEngine;

/// <summary>
/// The rewarded-video chest button. It shows whether the chest is ready from VungleDravetiaManager's
/// timer each time the menu shows it; back from a watched video it restarts that timer and shows the
/// reward panel.
/// </summary>
public class RewardButtonController : MonoBehaviour {

	public GameObject readyObject;
	public GameObject waitObject;

	void OnEnable() {
		UpdateRewardTime();
	}

	public void UpdateRewardTime() {
		bool isReady = VungleDravetiaManager.GetTime() >= VungleDravetiaManager.period;
		NGUITools.SetActive(readyObject, isReady);
		NGUITools.SetActive(waitObject, !isReady);
	}

	public void ResumeVideo() {
		VungleDravetiaManager.ResetTimeAfterWatched();
		UpdateRewardTime();
		GemStatic.gameController.ShowReward();
	}
}
