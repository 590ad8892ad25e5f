using UnityEngine;

/// <summary>
/// The rewarded-video chest button. It shows whether the chest is ready from VungleDravetiaManager's
/// timer; back from a watched video it restarts that timer and shows the reward panel.
/// </summary>
public class RewardButtonController : MonoBehaviour {

	public GameObject readyObject;
	public GameObject waitObject;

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
