/*
 * Builds the endless-puzzle HUD: a brick-count label, a bricks-left label and a highscore view,
 * added on top of the views from SinglePlayerHUD. The leaderboard background is created before the
 * base views and the foreground after them. In the shared skin this puts the background earlier in
 * sibling order, so it draws beneath. Every added view hides by sliding toward y 150.
 */
using UnityEngine;

public class EndlessPuzzleHUD : SinglePlayerHUD
{
	private DataModelInt _brickCount;
	private DataModelInt _bricksLeft;

	//------------------------------------------------------------------------
	public EndlessPuzzleHUD (GameModel gameModel, Rect viewPort) : base (gameModel, viewPort)
	{
	}

	//------------------------------------------------------------------------
	protected override void _CreateViews ()
	{
		_brickCount = _gameModel.GetDataModel<DataModelInt> ("BRICK_COUNT");
		_bricksLeft = _gameModel.GetDataModel<DataModelInt> ("BRICK_LEFT");

		// Instantiated before base._CreateViews so it comes earlier among the skin's children and
		// draws under the base views.
		GameObject leaderboardBackground = Singleton<ResourceManager>.instance.InstantiateByName ("HUD_BRICKS_VIEW_LEADERBOARD_BACKGROUND", Vector3.zero, skin);
		GameObjectView leaderboardBackgroundView = new GameObjectView (leaderboardBackground);
		leaderboardBackgroundView.hidePosition = new Vector2 (0, 150);
		_AddView (leaderboardBackgroundView);

		base._CreateViews ();

		//leaderboard
		GameObject leaderboardSkin = Singleton<ResourceManager>.instance.InstantiateByName ("HUD_BRICKS_VIEW_LEADERBOARD_FOREGROUND", Vector3.zero, skin);
		// Passes 0 in the slot where RaceLeaderboardHUD passes its one-second update cooldown.
		LabelViewInt brickCountView = new LabelViewInt (_brickCount, leaderboardSkin, 0);
		brickCountView.hidePosition = new Vector2 (0, 150);
		_AddView (brickCountView);

		GameObject bricksLeftSkin = Singleton<ResourceManager>.instance.InstantiateByName ("HUD_BRICKS_LEFT_VIEW", Vector3.zero, skin);
		LabelViewInt bricksLeftView = new LabelViewInt (_bricksLeft, bricksLeftSkin, 0);
		bricksLeftView.hidePosition = new Vector2 (0, 150);
		_AddView (bricksLeftView);

		GameObject highscoreSkin = Singleton<ResourceManager>.instance.InstantiateByName("HUD_HIGHSCORE_VIEW", Vector3.zero, skin);
		// The highscore view is compared against BRICK_COUNT, the same model the brick-count label
		// shows.
		HighscoreView highscoreView = new HighscoreView(_gameModel.GetDataModel<DataModelInt>("HIGHSCORE"), _gameModel.GetDataModel<DataModelInt>("BRICK_COUNT"), highscoreSkin, 0);
		highscoreView.hidePosition = new Vector2(0, 150);
		_AddView(highscoreView);
	}

	//------------------------------------------------------------------------
}
