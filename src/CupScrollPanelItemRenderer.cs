/*
 * Builds the list entry for one cup choice. It loads a skin named after the model id and sets a
 * localized label. When the model's factory is a cup match factory with a nonzero target score, it
 * also fills a localized target line with that score.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

public class CupScrollPanelItemRenderer : ModeSelectScrollPanelItemRenderer
{
	public CupScrollPanelItemRenderer(SelectModel selectModelIn) : base (selectModelIn)
	{
		skin = Singleton<ResourceManager>.instance.InstantiateByName("MODE_SELECT_CUP_ITEM_" + selectModelIn.id);
		_Init();
		// Stays 0 unless the model carries a cup match factory, and a score of 0 leaves the sub
		// text as the skin loaded it.
		int targetScore = 0;
		if(selectModelIn is GameTypeFlowModel)
		{
			GameTypeFlowModel model = selectModelIn as GameTypeFlowModel;
			if(model.factory is  CupMatchFlowControllerFactory)
			{
				CupMatchFlowControllerFactory factory = model.factory as CupMatchFlowControllerFactory;
				targetScore = factory.targetScore;
			}
		}
		GameObject subTextGo = WBTools.FindChildByName(skin, "SubText");
		if(targetScore != 0 && subTextGo != null)
		{
			TextMeshProUGUI subText = subTextGo.GetComponent<TextMeshProUGUI>();
			subText.text = LanguageManager.instance.GetById("CUP_TARGET", new Dictionary<string, string>(){{"{targetScore}", targetScore.ToString()}});
		}
		_label.text = LanguageManager.Gets("CUP_" + selectModelIn.id);
	}
}
