/*
 * Builds one game-mode card for the overview scroll panel, showing the localized title and
 * subtitle, a mode image prefab and optional spell icons per difficulty tier. All setup happens in
 * the constructor, and the item only keeps references to the text fields and the image container.
 */
using UnityEngine;
using TMPro;

public class ExplanationOverviewGameModeItem : ScrollPanelItemRenderer
{
	private TextMeshProUGUI _title;
	private TextMeshProUGUI _subtitle;
	private GameObject _imageContainer;

	public ExplanationOverviewGameModeItem(SelectModel selectModel) : base(selectModel)
	{
		skin = Singleton<ResourceManager>.instance.InstantiateByName ("EXPLANATION_OVERVIEW_ITEM");
		// A select model of any other type makes this cast throw, so ExplanationOverviewItem sends
		// only non-controls entries here.
		ExplanationOverviewModel model = (ExplanationOverviewModel)selectModel;

		_title = WBTools.FindChildByName(skin, "Title").GetComponent<TextMeshProUGUI> ();
		_subtitle = WBTools.FindChildByName(skin, "Subtitle").GetComponent<TextMeshProUGUI> ();

		_title.text = LanguageManager.Gets (model.title);
		_subtitle.text = LanguageManager.Gets (model.subtitle);

		_imageContainer = WBTools.FindChildByName (skin, "ModeImageContainer");
		Singleton<ResourceManager>.instance.InstantiateByName (model.image, Vector3.zero, _imageContainer);

		GameObject diffContainer = WBTools.FindChildByName (skin, "Difficulties");
		if (model.showDifficulty) 
		{
			TextMeshProUGUI specialSubtitle = WBTools.FindChildByName (diffContainer, "DifficultySubtitleSpecial").GetComponent<TextMeshProUGUI>();
			// Only the pro tier has a subtitle slot here; the model's easy and normal subtitles
			// are not used. A null pro subtitle blanks the text instead of being looked up.
			if(model.proSubtitle != null)
			{
				specialSubtitle.text = LanguageManager.Gets(model.proSubtitle);
			}
			else
			{
				specialSubtitle.text = string.Empty;
			}

			// Each tier and colour has its own slot, and a null prefab name leaves that slot
			// empty.
			if (model.easyWhiteMagic != null) 
			{
				Singleton<ResourceManager>.instance.InstantiateByName (model.easyWhiteMagic, Vector3.zero, WBTools.FindChildByName (diffContainer, "LightSpellsEasy"));
			}
			if (model.easyDarkMagic != null) 
			{
				Singleton<ResourceManager>.instance.InstantiateByName (model.easyDarkMagic, Vector3.zero, WBTools.FindChildByName (diffContainer, "DarkSpellsEasy"));
			}
			if (model.normalWhiteMagic != null) 
			{
				Singleton<ResourceManager>.instance.InstantiateByName (model.normalWhiteMagic, Vector3.zero, WBTools.FindChildByName (diffContainer, "LightSpellsNormal"));
			}
			if (model.normalDarkMagic != null) 
			{
				Singleton<ResourceManager>.instance.InstantiateByName (model.normalDarkMagic, Vector3.zero, WBTools.FindChildByName (diffContainer, "DarkSpellsNormal"));
			}
			if (model.proWhiteMagic != null) 
			{
				Singleton<ResourceManager>.instance.InstantiateByName (model.proWhiteMagic, Vector3.zero, WBTools.FindChildByName (diffContainer, "LightSpellsSpecial"));
			}
			if (model.proDarkMagic != null) 
			{
				Singleton<ResourceManager>.instance.InstantiateByName (model.proDarkMagic, Vector3.zero, WBTools.FindChildByName (diffContainer, "DarkSpellsSpecial"));
			}
		} 
		else
		{
			// Hides the whole difficulty block when the mode shows no difficulties.
			diffContainer.SetActive (false);
		}
	}
}
