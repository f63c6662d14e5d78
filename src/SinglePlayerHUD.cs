/*
 * Builds the base HUD with a next-brick view bound to the NEXT_BRICK model and then starts hidden.
 * Subclasses extend _CreateViews, which this constructor calls before any subclass constructor
 * body runs.
 */
using UnityEngine;

public class SinglePlayerHUD : AbstractHUD
{
	public SinglePlayerHUD(GameModel gameModel, Rect viewPort) : base ("BASE_HUD", gameModel, viewPort)
	{
		_CreateViews();
		Hide(true);
	}

	protected virtual void _CreateViews()
	{
		GameObject nextBrickSkin = Singleton<ResourceManager>.instance.InstantiateByName("HUD_NEXT_BRICK_VIEW", Vector3.zero, skin);
		var brickView = new NextBrickView(_gameModel.GetDataModel<DataModelString>("NEXT_BRICK"), nextBrickSkin);
		brickView.hidePosition = new Vector2(0, 150);
		_AddView(brickView);
	}
}
