using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Text by language id from the current language's table (Resources/Languages/&lt;code&gt;, one
/// "ID&lt;tab&gt;text" line per entry, "\n" for a line break). A language without a table loads the
/// default English one; an unknown id gives an empty text.
/// </summary>
public class LanguageManager : Singleton<LanguageManager>
{
	public const string DEFAULT_LANGUAGE = "en";
	private const string _TABLE_PATH = "Languages/";

	private Dictionary<string, string> _texts = new Dictionary<string, string>();
	private Dictionary<string, string> _globalReplacements = new Dictionary<string, string>();

	/// <summary>
	/// The code of the table actually loaded.
	/// </summary>
	public string currentLanguage { get; private set; }

	/// <summary>
	/// Shorthand for instance.GetById(id).
	/// </summary>
	public static string Gets(string id)
	{
		return instance.GetById(id);
	}

	/// <summary>
	/// Loads the table of a language code, or the default one when that code has none. Arabic
	/// texts are stored reversed, as the labels draw left to right.
	/// </summary>
	public void LoadLanguage(string code, bool isArabic)
	{
		TextAsset table = Resources.Load<TextAsset>(_TABLE_PATH + code);
		if ((table == null || string.IsNullOrEmpty(table.text)) && code != DEFAULT_LANGUAGE)
		{
			Debug.LogWarning("LanguageManager: no table for " + code + ", using " + DEFAULT_LANGUAGE);
			LoadLanguage(DEFAULT_LANGUAGE, false);
			return;
		}

		_texts = new Dictionary<string, string>();
		if (table != null)
		{
			foreach (string line in table.text.Split('\n'))
			{
				int tab = line.IndexOf('\t');
				if (tab <= 0)
				{
					continue;
				}
				string text = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
				_texts[line.Substring(0, tab)] = isArabic ? ReverseString(text) : text;
			}
		}
		currentLanguage = code;
	}

	public bool HasId(string id)
	{
		return id != null && _texts.ContainsKey(id);
	}

	/// <summary>
	/// The text of an id with the given replacements, then the global ones, applied.
	/// </summary>
	public string GetById(string id, Dictionary<string, string> replacements = null)
	{
		string text;
		if (id == null || !_texts.TryGetValue(id, out text))
		{
			return string.Empty;
		}
		if (replacements != null)
		{
			text = _Replace(text, replacements);
		}
		return _Replace(text, _globalReplacements);
	}

	/// <summary>
	/// Adds placeholders replaced in every text; a placeholder registered again takes the later value.
	/// </summary>
	public void RegisterGlobalReplacements(Dictionary<string, string> replacements)
	{
		foreach (KeyValuePair<string, string> pair in replacements)
		{
			_globalReplacements[pair.Key] = pair.Value;
		}
	}

	public string ReverseString(string text)
	{
		char[] chars = text.ToCharArray();
		System.Array.Reverse(chars);
		return new string(chars);
	}

	private string _Replace(string text, Dictionary<string, string> replacements)
	{
		foreach (KeyValuePair<string, string> pair in replacements)
		{
			text = text.Replace(pair.Key, pair.Value);
		}
		return text;
	}
}
