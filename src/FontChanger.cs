using TMPro;
using UnityEngine;

/// <summary>
/// Sits on a text label and swaps its font and material for the current language's replacement of
/// the label's style (the material name), as registered with the FontManager.
/// </summary>
public class FontChanger : MonoBehaviour
{
	void Start()
	{
		TMP_Text label = GetComponent<TMP_Text>();
		if (label != null)
		{
			UpdateFontMaterial(label.fontSharedMaterial);
		}
	}

	/// <summary>
	/// Gives the label this style material, or the current language's replacement of it.
	/// </summary>
	public void UpdateFontMaterial(Material material)
	{
		TMP_Text label = GetComponent<TMP_Text>();
		if (label == null || material == null)
		{
			return;
		}
		FontReplacementStruct replacement;
		if (LanguageManager.instance.currentLanguage != null
			&& FontManager.instance.TryGetFontReplacement(material.name, LanguageManager.instance.currentLanguage, out replacement))
		{
			label.font = (TMP_FontAsset)ResourceManager.instance.GetRawByName(replacement.fontResourceId);
			label.fontSharedMaterial = (Material)ResourceManager.instance.GetRawByName(replacement.materialResourceId);
		}
		else
		{
			label.fontSharedMaterial = material;
		}
	}
}
