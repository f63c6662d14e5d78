/*
 * Data for one single-explanation popup: localization keys for title, subtitle and difficulty
 * subtitle, an image prefab name, a difficulty string, and light and dark spell prefab names.
 */
using UnityEngine;

public class ExplanationStruct
{
	/// <summary>
	/// Spell names default to null, meaning no icon, and the difficulty and its subtitle default to
	/// empty strings.
	/// </summary>
	public ExplanationStruct(string titleIn, string subtitleIn, string imageIn, bool showDifficultyIn, string difficultyIn = "", string difficultySubtitleIn = "", string whiteMagicIn = null, string darkMagicIn = null)
	{
		title = titleIn;
		subtitle = subtitleIn;
		image = imageIn;
		showDifficulty = showDifficultyIn;
		difficulty = difficultyIn;
		difficultySubtitle = difficultySubtitleIn;
		whiteMagic = whiteMagicIn;
		darkMagic = darkMagicIn;
	}
	public string title {get; private set;}
	public string subtitle {get; private set;}
	public string image {get; private set;}
	public bool showDifficulty{get; private set;}
	public string difficulty {get; private set;}
	public string difficultySubtitle {get; private set;}
	public string whiteMagic {get; private set;}
	public string darkMagic {get; private set;}
}
