/*
 * Builds a leaderboard HUD that shows the BRICK_COUNT model as a label and adds a HighscoreView
 * comparing that count with the HIGHSCORE model.
 */
using UnityEngine;

public class SurvivalLeaderboardHUD : SinglePlayerHUD
{
	private DataModelInt _brickCount;
	
	public SurvivalLeaderboardHUD(GameModel gameModel, Rect viewPort) : base(gameModel, viewPort)
	{

	}
	
	override protected void _CreateViews()
	{
		_brickCount = _gameModel.GetDataModel<DataModelInt>("BRICK_COUNT");
		
		// The background is instantiated and added before base._CreateViews, so it comes ahead of
		// the next-brick view, the foreground count label and the highscore view.
		GameObject bricksLeftSkinBackground = Singleton<ResourceManager>.instance.InstantiateByName("HUD_BRICKS_VIEW_LEADERBOARD_BACKGROUND", Vector3.zero, skin);
		var view = new GameObjectView(bricksLeftSkinBackground);
		view.hidePosition = new Vector2(0, 150);
		 _AddView(view);
		
		base._CreateViews();
		
		GameObject bricksLeftSkin		= Singleton<ResourceManager>.instance.InstantiateByName("HUD_BRICKS_VIEW_LEADERBOARD_FOREGROUND", Vector3.zero, skin);
		var bricksLeftView	= new LabelViewInt(_brickCount, bricksLeftSkin);
		bricksLeftView.hidePosition = new Vector2(0, 150);
		_AddView(bricksLeftView);
		
		// This view shows the larger of HIGHSCORE and BRICK_COUNT and animates whenever that
		// number changes.
		GameObject guideSkin		= Singleton<ResourceManager>.instance.InstantiateByName("HUD_HIGHSCORE_VIEW", Vector3.zero, skin);
		var highscoreView	= new HighscoreView(_gameModel.GetDataModel<DataModelInt>("HIGHSCORE"), _gameModel.GetDataModel<DataModelInt>("BRICK_COUNT"), guideSkin);
		highscoreView.hidePosition = new Vector2(0, 150);
		_AddView(highscoreView);
	}
}
