using UnityEngine;

/// <summary>
/// The end of a round: the time-up and last-bonus banners, the extra-time offers, the result panel and the
/// popups queued after the score is sent (high score, level up, review, page like).
/// </summary>
public partial class MainScene {

	void BuildResult() {
		PlayerProfile profile = gameControllerObj.GetComponent<PlayerProfile>();
		GameTimer timer = board.GetComponent<GameTimer>();

		// The banners GameTimer turns on at time-up and before the last bonus.
		timer.timeoutImage = SceneBuilder.Label(gc.boardPlayPanel, "timeoutImage", "Time up").gameObject;
		timer.lastBonusImage = SceneBuilder.Label(gc.boardPlayPanel, "lastBonusImage", "Last bonus").gameObject;
		timer.timeoutImage.SetActive(false);
		timer.lastBonusImage.SetActive(false);

		// The offers: near the player's best, or near the next friend's score.
		GameObject extra = gc.extraTimePanel;
		profile.highScoreExtraLabel = SceneBuilder.Label(extra, "highScoreExtraLabel").gameObject;
		profile.scoreExtraLabel = SceneBuilder.Label(extra, "scoreExtraLabel").gameObject;
		ExtraTimeButtons(extra);
		GameObject extraFriend = gc.extraTimeFriendPanel;
		timer.NextChallengeLabel = SceneBuilder.Label(extraFriend, "NextChallengeLabel").gameObject;
		timer.NextChallengePicture = SceneBuilder.Child(extraFriend, "NextChallengePicture");
		SceneBuilder.Add<UITexture>(timer.NextChallengePicture);
		SceneBuilder.Add<FacebookImageController>(timer.NextChallengePicture);
		profile.scoreExtraFriendLabel = SceneBuilder.Label(extraFriend, "scoreExtraFriendLabel").gameObject;
		ExtraTimeButtons(extraFriend);

		// The result panel; its labels and level bar come from Fill, the coin and star spawners need the coin.
		GameObject result = gc.resultPanel;
		// It stays active when it slides out, so closing it early lets its count-up finish and release the popups.
		result.GetComponent<AnimationPanel>().isCanDisable = false;
		ShowResult show = result.GetComponent<ShowResult>();
		GameObject coin = b.Prefab("resultCoin");
		SceneBuilder.Add<CoinDropController>(coin);
		show.coinSpawner = Spawner(result, "coinSpawner", coin);
		show.starSpawner = Spawner(result, "starSpawner", coin);
		show.coinStatLabel = profile.coinLabel;
		SceneBuilder.Add<CloseResultButton>(SceneBuilder.Button(result, "CloseResultButton"));

		// The popups: each close button carries the callback the queue sets and the panel's own close script.
		CloseButton<CloseHighScore>(gc.highScorePanel.GetComponent<ShowHighScore>(), gc.highScorePanel, "CloseHighScore");
		ShowLevelUp levelUp = gc.levelUpPanel.GetComponent<ShowLevelUp>();
		levelUp.reward_normal = SceneBuilder.Child(gc.levelUpPanel, "reward_normal", false);
		levelUp.diamondResultLabel_normal = SceneBuilder.Label(levelUp.reward_normal, "diamondResultLabel_normal").gameObject;
		levelUp.reward_unlock = SceneBuilder.Child(gc.levelUpPanel, "reward_unlock", false);
		levelUp.diamondResultLabel_unlock = SceneBuilder.Label(levelUp.reward_unlock, "diamondResultLabel_unlock").gameObject;
		string[] powerUps = { "Hint", "Extra Time", "Claws", "Double Color Bomb" };
		for (int i = 0; i < powerUps.Length; i++) {
			GameObject unlock = SceneBuilder.Label(levelUp.reward_unlock, "powerupUnlock" + (i + 1), "Unlocked: " + powerUps[i]).gameObject;
			unlock.SetActive(false);
			SceneBuilder.Set(levelUp, "powerupUnlock" + (i + 1), unlock);
		}
		CloseButton<CloseLevelUp>(levelUp, gc.levelUpPanel, "CloseLevelUp");

		// Rate the app and like the page: the reward button and a skip button.
		GameObject review = gc.reviewPanel;
		GameObject reviewButton = SceneBuilder.Button(review, "ReviewButton");
		SceneBuilder.Add<ReviewButton>(reviewButton).reviewController = review;
		SceneBuilder.Button(review, "SkipReviewButton", review, "SkipReview");
		GameObject like = gc.facebookLikePanel;
		GameObject likeButton = SceneBuilder.Button(like, "FacebookLikeButton");
		SceneBuilder.Add<FacebookLikeButton>(likeButton).facebookLikeController = like;
		like.GetComponent<FacebookLikeController>().facebookPageButton = likeButton;
		SceneBuilder.Button(like, "SkipFacebookButton", like, "SkipFacebookPage");
	}

	static void ExtraTimeButtons(GameObject panel) {
		SceneBuilder.Add<BuyExtraTimeButton>(SceneBuilder.Button(panel, "BuyExtraTimeButton"));
		SceneBuilder.Add<CloseExtraTime>(SceneBuilder.Button(panel, "CloseExtraTime")).ExtraTimePanel = panel;
	}

	static GameObject Spawner(GameObject parent, string name, GameObject coin) {
		CoinSpawner spawner = SceneBuilder.Add<CoinSpawner>(SceneBuilder.Child(parent, name));
		spawner.coinDrop = coin;
		spawner.coinDestination = SceneBuilder.Child(parent, name + "Destination");
		return spawner.gameObject;
	}

	static void CloseButton<T>(Component popup, GameObject panel, string name) where T : Component {
		GameObject button = SceneBuilder.Button(panel, name);
		SceneBuilder.Add<ClickCallBack>(button);
		SceneBuilder.Add<T>(button);
		SceneBuilder.Set(popup, "closeButton", button);
	}
}
