/*
 * Data for one game-mode page of the explanation overview: localization keys and a prefab name for
 * the mode, and up to three difficulty tiers, each with a subtitle key and light and dark spell
 * prefab names.
 */
using UnityEngine;

public class ExplanationOverviewModel : SelectModel 
{
	/// <summary>
	/// The title is passed as both leading base arguments. Spell prefab names default to null,
	/// which the game-mode card treats as no icon, and subtitles default to empty strings.
	/// </summary>
	public ExplanationOverviewModel(string titleIn, string subtitleIn, string imageIn, bool showDifficultyIn, 
		string easySubtitleIn = "", string easyWhiteMagicIn = null, string easyDarkMagicIn = null,
		string normalSubtitleIn = "", string normalWhiteMagicIn = null, string normalDarkMagicIn = null,
		string proSubtitleIn = "", string proWhiteMagicIn = null, string proDarkMagicIn = null) : base(titleIn, titleIn, null)
	{
		title = titleIn;
		subtitle = subtitleIn;
		image = imageIn;
		showDifficulty = showDifficultyIn;
		easySubtitle = easySubtitleIn;
		normalSubtitle = normalSubtitleIn;
		proSubtitle = proSubtitleIn;
		easyWhiteMagic = easyWhiteMagicIn;
		normalWhiteMagic = normalWhiteMagicIn;
		proWhiteMagic = proWhiteMagicIn;
		easyDarkMagic = easyDarkMagicIn;
		normalDarkMagic = normalDarkMagicIn;
		proDarkMagic = proDarkMagicIn;
	}
	public string title {get; private set;}
	public string subtitle {get; private set;}
	public string image {get; private set;}
	public bool showDifficulty{get; private set;}
	public string easySubtitle{get; private set;}
	public string normalSubtitle{get; private set;}
	public string proSubtitle{get; private set;}
	public string easyWhiteMagic{get; private set;}
	public string normalWhiteMagic{get; private set;}
	public string proWhiteMagic{get; private set;}
	public string easyDarkMagic{get; private set;}
	public string normalDarkMagic{get; private set;}
	public string proDarkMagic{get; private set;}
}
