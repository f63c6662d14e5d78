/*
 * Adds to the base HUD a plain integer label bound to the BRICKS_TO_PLACE model. It is created
 * after the next-brick view and uses the same hide position of (0, 150).
 */
using UnityEngine;

public class SinglePlayerPuzzleHUD : SinglePlayerHUD
{
	public SinglePlayerPuzzleHUD(GameModel gameModel, Rect viewPort) : base(gameModel, viewPort)
	{
	
	}
	
	override protected void _CreateViews()
	{
		base._CreateViews();
	
		GameObject bricksSkin = Singleton<ResourceManager>.instance.InstantiateByName("HUD_BRICKS_VIEW", Vector3.zero, skin);
		var timeView = new LabelViewInt(_gameModel.GetDataModel<BricksToPlaceModel>("BRICKS_TO_PLACE"), bricksSkin);
		timeView.hidePosition = new Vector2(0, 150);
		_AddView(timeView);
	}
}
