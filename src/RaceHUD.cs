/*
 * Race-mode HUD that shows only the next-brick preview, placed at the skin's anchor origin. The
 * constructor hides everything instantly, so the HUD starts off-screen until Show.
 */
using UnityEngine;

public class RaceHUD : AbstractHUD
{	
	//--------------------------------------------------------------------------------
	public RaceHUD(GameModel gameModel, Rect viewPort, string id):base("RACE_HUD", gameModel, viewPort)
	{
		GameObject nextBrickSkin = Singleton<ResourceManager>.instance.InstantiateByName("HUD_NEXT_BRICK_VIEW", Vector3.zero, skin);
		nextBrickSkin.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

		NextBrickView nextBrickView = new NextBrickView(gameModel.GetDataModel<DataModelString>("NEXT_BRICK"), nextBrickSkin);
		nextBrickView.hidePosition = new Vector2(0, 150);
		_AddView(nextBrickView);

		Hide(true);
	}
}
