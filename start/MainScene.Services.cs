using UnityEngine;

/// <summary>The ads and services part of the scene: what the rewarded-video chest shows, and its reward panel.</summary>
public partial class MainScene {

	void BuildAds() {
		RewardButtonController chest = gc.rewardButton.GetComponent<RewardButtonController>();
		chest.readyObject = SceneBuilder.Label(gc.rewardButton, "readyObject", "Open").gameObject;
		chest.waitObject = SceneBuilder.Label(gc.rewardButton, "waitObject", "Wait").gameObject;
		SceneBuilder.Label(gc.rewardPanel, "rewardLabel", "Treasure chest opened!");
		SceneBuilder.Button(gc.rewardPanel, "closeButton", gameControllerObj, "HideReward");
	}
}
