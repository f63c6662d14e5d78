using System.Collections.Generic;

/// <summary>
/// Replacement fonts by text style (the name of a label's font material) and language code, for
/// languages the default font has no glyphs for.
/// </summary>
public class FontManager : Singleton<FontManager>
{
	private Dictionary<string, FontReplacementStruct> _replacements = new Dictionary<string, FontReplacementStruct>();

	public void RegisterFontReplacement(string style, string language, FontReplacementStruct replacement)
	{
		_replacements[_Key(style, language)] = replacement;
	}

	/// <summary>
	/// Whether the style has a replacement in the language, and which.
	/// </summary>
	public bool TryGetFontReplacement(string style, string language, out FontReplacementStruct replacement)
	{
		return _replacements.TryGetValue(_Key(style, language), out replacement);
	}

	private string _Key(string style, string language)
	{
		return style + "|" + language;
	}
}
