using UnityEngine;

/// <summary>The board, the hand cat, the play panel and the prefabs a round uses.</summary>
public partial class MainScene {

	void BuildBoard() {
		SceneBuilder.Add<BoardController>(board);
		SceneBuilder.Add<GemDestroyer>(board);
		SceneBuilder.Add<GameTimer>(board);
		SceneBuilder.Add<FrenzyTimer>(board);
		SceneBuilder.Add<ComboTimer>(board);
		SceneBuilder.Add<Player>(player);
		SceneBuilder.Add<HintTimer>(player);
		SceneBuilder.Add<ReadyPage>(player);
		gc.boardPanel = boardPanel;

		PlayController play = gameControllerObj.GetComponent<PlayController>();
		play.board = board;
		play.player = player;
		GameObject challenge = SceneBuilder.Child(gc.boardPlayPanel, "ChallengeListPanel");
		SceneBuilder.Add<ChallengeController>(challenge);
		play.challengerController = challenge;
		GameObject bot = SceneBuilder.Child(gc.boardPlayPanel, "Bot");
		SceneBuilder.Add<BotController>(bot);
		play.bot = bot;
		SceneBuilder.Add<FacebookImageIndex>(b.Root("Facebook2"));
	}
}
