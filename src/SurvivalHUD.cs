/*
 * Last-wizard-standing HUD: it always shows the next-brick preview. It adds a bricks-to-place
 * counter only when the game model holds BRICK_LEFT, then starts hidden.
 */
using UnityEngine;

public class SurvivalHUD : AbstractHUD
{
	private DataModelInt _bricksLeft;
	//--------------------------------------------------------------------------------
	public SurvivalHUD(GameModel gameModel, Rect viewPort, string id):base("LAST_WIZARD_STANDING_HUD", gameModel, viewPort)
	{
		GameObject nextBrickSkin = Singleton<ResourceManager>.instance.InstantiateByName("HUD_NEXT_BRICK_VIEW", Vector3.zero, skin);
		nextBrickSkin.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

		NextBrickView nextBrickView = new NextBrickView(gameModel.GetDataModel<DataModelString>("NEXT_BRICK"), nextBrickSkin);
		nextBrickView.hidePosition = new Vector2(0, 150);
		_AddView(nextBrickView);

		// Without BRICK_LEFT no counter view is created, and _bricksLeft stays null.
		if (_gameModel.ContainsDataModel ("BRICK_LEFT")) {
			_bricksLeft = _gameModel.GetDataModel<DataModelInt> ("BRICK_LEFT");

			GameObject dataViewObject = Singleton<ResourceManager>.instance.InstantiateByName ("HUD_BRICKS_VIEW", Vector3.zero, skin);
			BricksToPlaceView dataView = new BricksToPlaceView (_bricksLeft, dataViewObject);
			dataView.hidePosition = new Vector2 (0, 150);
			_AddView (dataView);
		}

		Hide(true);
	}
}
