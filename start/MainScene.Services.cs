using UnityEngine;

/// <summary>The ads and services part of the scene: what the rewarded-video chest shows.</summary>
public partial class MainScene {

	void BuildAds() {
		RewardButtonController chest = gc.rewardButton.GetComponent<RewardButtonController>();
		chest.readyObject = SceneBuilder.Label(gc.rewardButton, "readyObject", "Open").gameObject;
		chest.waitObject = SceneBuilder.Label(gc.rewardButton, "waitObject", "Wait").gameObject;
	}
}
