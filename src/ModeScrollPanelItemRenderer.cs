/*
 * Builds the list entry for one world. The model must be a WorldModel, and its type picks both the
 * skin and the localized label.
 */
using UnityEngine;

public class ModeScrollPanelItemRenderer : ModeSelectScrollPanelItemRenderer
{
	public ModeScrollPanelItemRenderer(SelectModel selectModelIn) : base(selectModelIn)
	{
		WorldModel worldModel = (WorldModel)selectModelIn;
		skin = Singleton<ResourceManager>.instance.InstantiateByName("MODE_SELECT_MODE_ITEM_" + worldModel.type);
		_Init();
		_label.text = LanguageManager.Gets("MODE_" + ((WorldModel)selectModelIn).type);
	}
}
