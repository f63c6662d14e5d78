/*
 * Builds the race leaderboard HUD: a label for SCORE_HEIGHT and a highscore view compared against
 * that same model, on top of the views from SinglePlayerHUD. Both views pass a one-second update
 * cooldown. The background is created before the base views and the foreground after, so the
 * background draws beneath them in the shared skin. Every added view hides by sliding toward y
 * 150.
 */
using UnityEngine;

public class RaceLeaderboardHUD : SinglePlayerHUD
{
	private DataModelInt _scoreHeight;

	//--------------------------------------------------------------------------------
	private const float _UPDATE_COOLDWON = 1f; //1 second between updates

	//------------------------------------------------------------------------
	public RaceLeaderboardHUD (GameModel gameModel, Rect viewPort) : base (gameModel, viewPort)
	{
	}
	
	//------------------------------------------------------------------------
	protected override void _CreateViews ()
	{
		_scoreHeight = _gameModel.GetDataModel<DataModelInt> ("SCORE_HEIGHT");

		GameObject leaderboardBackground = Singleton<ResourceManager>.instance.InstantiateByName ("HUD_BRICKS_VIEW_LEADERBOARD_BACKGROUND", Vector3.zero, skin);
		GameObjectView leaderboardBackgroundView = new GameObjectView (leaderboardBackground);
		leaderboardBackgroundView.hidePosition = new Vector2 (0, 150);
		_AddView (leaderboardBackgroundView);
		
		base._CreateViews(); 

		//leaderboard
		GameObject leaderboardSkin = Singleton<ResourceManager>.instance.InstantiateByName ("HUD_BRICKS_VIEW_LEADERBOARD_FOREGROUND", Vector3.zero, skin);
		// Takes the cooldown in the slot where EndlessPuzzleHUD passes 0.
		LabelViewInt scoreHeightView = new LabelViewInt (_scoreHeight, leaderboardSkin, _UPDATE_COOLDWON);
		scoreHeightView.hidePosition = new Vector2 (0, 150);
		_AddView (scoreHeightView);

		GameObject highscoreSkin = Singleton<ResourceManager>.instance.InstantiateByName("HUD_HIGHSCORE_VIEW", Vector3.zero, skin);
		HighscoreView highscoreView = new HighscoreView(_gameModel.GetDataModel<DataModelInt>("HIGHSCORE"), _gameModel.GetDataModel<DataModelInt>("SCORE_HEIGHT"), highscoreSkin, _UPDATE_COOLDWON);
		highscoreView.hidePosition = new Vector2(0, 150);
		_AddView(highscoreView);
	}
	
	//------------------------------------------------------------------------
}
