/*
 * Builds the list entry for one difficulty. It loads a skin by the model id and sets the localized
 * label. It then fills the light and dark spell slots from the explanation tied to the model, and
 * hides both slots when the model has no explanation id.
 */
using UnityEngine;

public class DifficultyScollPanelItemRenderer : ModeSelectScrollPanelItemRenderer
{
	public DifficultyScollPanelItemRenderer(DifficultyModel selectModelIn) : base (selectModelIn)
	{
		skin = Singleton<ResourceManager>.instance.InstantiateByName("MODE_SELECT_DIFFICULTY_ITEM_" + selectModelIn.id);
		_Init();
		_label.text = LanguageManager.Gets("DIFFICULTY_" + selectModelIn.id);
		GameObject leftSpells = WBTools.FindChildByName(skin, "LightSpells");
		GameObject rightSpells = WBTools.FindChildByName(skin, "DarkSpells");
		// With no explanation id both slots are hidden. Otherwise each slot gets an image only
		// when its magic name is set, and a slot whose name is null stays as loaded.
		if(selectModelIn.ExplanationId == null)
		{
			leftSpells.SetActive(false);
			rightSpells.SetActive(false);
		}else
		{
			ExplanationStruct explanationStruct = Singleton<ExplanationManager>.instance.GetExplanation(selectModelIn.ExplanationId);
			if(explanationStruct.whiteMagic != null)
			{
				GameObject magic = Singleton<ResourceManager>.instance.InstantiateByName(explanationStruct.whiteMagic, Vector3.zero, leftSpells);
				// Both spawned images get the material looked up under the same resource name, and
				// each needs an Image component to take it.
				Material mat = (Material)Singleton<ResourceManager>.instance.GetRawByName("DIFFICULTY_ITEM_MATERIAL");
				magic.GetComponent<UnityEngine.UI.Image>().material = mat;
			}
			if(explanationStruct.darkMagic != null)
			{
				GameObject magic = Singleton<ResourceManager>.instance.InstantiateByName(explanationStruct.darkMagic, Vector3.zero, rightSpells);
				Material mat = (Material)Singleton<ResourceManager>.instance.GetRawByName("DIFFICULTY_ITEM_MATERIAL");
				magic.GetComponent<UnityEngine.UI.Image>().material = mat;
			}
		}
	}
}
