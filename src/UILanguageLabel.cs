using TMPro;
using UnityEngine;

/// <summary>
/// Sits on a text label and shows the text of its language id.
/// </summary>
public class UILanguageLabel : MonoBehaviour
{
	private string _languageID;

	/// <summary>
	/// The id shown; setting it updates the label.
	/// </summary>
	public string languageID
	{
		get { return _languageID; }
		set
		{
			_languageID = value;
			_UpdateText();
		}
	}

	void Start()
	{
		_UpdateText();
	}

	private void _UpdateText()
	{
		TMP_Text label = GetComponent<TMP_Text>();
		if (label != null && !string.IsNullOrEmpty(_languageID))
		{
			label.text = LanguageManager.Gets(_languageID);
		}
	}
}
