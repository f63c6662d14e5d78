/*
 * Extends the base HUD with a label counting the BRICK_LEFT model. _CreateViews runs from the base
 * constructor, so _bricksLeft is set before this class's own constructor body runs.
 */
using UnityEngine;

public class SinglePlayerSurvivalHUD : SinglePlayerHUD
{
	private DataModelInt _bricksLeft;

	public SinglePlayerSurvivalHUD(GameModel gameModel, Rect viewPort) : base(gameModel, viewPort)
	{

	}
	
	override protected void _CreateViews()
	{
		base._CreateViews();
	
		_bricksLeft	= _gameModel.GetDataModel<DataModelInt>("BRICK_LEFT");
		
		GameObject bricksDisplaySkin		= Singleton<ResourceManager>.instance.InstantiateByName("HUD_BRICKS_VIEW", Vector3.zero, skin);
		var bricksDisplayView	= new LabelViewInt(_bricksLeft, bricksDisplaySkin);
		bricksDisplayView.hidePosition = new Vector2(0, 150);
		_AddView(bricksDisplayView);
	}
}
