using UnityEngine;

/// <summary>
/// Facebook mode, the rest: the free or discounted power-up offered before a round (freePowerUpPanel) and the
/// share buttons on the high score, level-up and last week's rank popups. The score sent after a round, the
/// Open Graph posts and the achievements need nothing more in the scene.
/// </summary>
public partial class MainScene {

	void BuildShare() {
		// The offer: one panel per power-up (in FreePowerUpController's order), free or at a price in coins or diamonds.
		GameObject offer = gc.freePowerUpPanel;
		FreePowerUpController free = offer.GetComponent<FreePowerUpController>();
		string[] powerUps = { "Hint", "Extra Time", "Fever Time", "Double Color Bomb", "Claws" };
		for (int i = 0; i < powerUps.Length; i++) {
			SceneBuilder.Set(free, "panel" + (i + 1), SceneBuilder.Label(offer, "panel" + (i + 1), powerUps[i]).gameObject);
		}
		free.freePanel = SceneBuilder.Label(offer, "freePanel", "Free!").gameObject;
		SceneBuilder.Button(free.freePanel, "GetFreeButton", offer, "GetFree");
		free.discountPanel = SceneBuilder.Child(offer, "discountPanel");
		free.priceLabel = SceneBuilder.Label(free.discountPanel, "priceLabel").gameObject;
		free.coinIcon = SceneBuilder.Label(free.discountPanel, "coinIcon", "coins").gameObject;
		free.diamondIcon = SceneBuilder.Label(free.discountPanel, "diamondIcon", "diamonds").gameObject;
		SceneBuilder.Button(free.discountPanel, "GetDiscountButton", offer, "GetDiscount");
		SceneBuilder.Button(free.discountPanel, "RejectDiscountButton", offer, "RejectDiscount");

		// Share buttons: on resume from the share, ShareController clicks the popup's close button.
		ShareButton(gc.highScorePanel, "highscore", gc.highScorePanel.GetComponent<ShowHighScore>().closeButton);
		ShareButton(gc.levelUpPanel, "levelup", gc.levelUpPanel.GetComponent<ShowLevelUp>().closeButton);
		ShareButton(gc.weeklyFriendPanel, "weeklyfriend", gc.weeklyFriendPanel.GetComponent<ShowRank>().button);
		ShareButton(gc.weeklyGlobalPanel, "weeklyglobal", gc.weeklyGlobalPanel.GetComponent<ShowRank>().button);
	}

	static void ShareButton(GameObject popup, string mode, GameObject closeButton) {
		GameObject button = SceneBuilder.Button(popup, "ShareButton");
		ShareButton share = SceneBuilder.Add<ShareButton>(button);
		share.shareMode = mode;
		share.CloseButton = closeButton;
		SceneBuilder.Label(button, "Label", "Share");
	}
}
