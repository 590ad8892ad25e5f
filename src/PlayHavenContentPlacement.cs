/// <summary>
/// The game's PlayHaven placements, an index into PlayHavenRequest's children; GameController names them
/// after the placement ids.
/// </summary>
public enum PlayHavenContentPlacement {
	GameComplete,
	MoreGame,
	DailyPromotion,
	game_complete = GameComplete,
	more_games = MoreGame,
	daily_promotion = DailyPromotion
}
