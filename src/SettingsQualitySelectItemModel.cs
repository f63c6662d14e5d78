/*
 * Wraps a quality level string for a multiple-select row and turns it into a localized display
 * name.
 */
using UnityEngine;

public class SettingsQualitySelectItemModel : SettingsMultipleSelectItemModel
{
    private string _quality;

    public SettingsQualitySelectItemModel(string quality) {
        _quality = quality;
    }

    public override object GetValue()
    {
        return _quality;
    }

    public override string GetName()
    {
        // "MEDIUM" maps to the NORMAL key. Any other string falls through and is shown unchanged.
        switch(_quality) {
            case "LOW":
                return LanguageManager.Gets("SETTING_QUALITY_LOW");
            case "MEDIUM":
                return LanguageManager.Gets("SETTING_QUALITY_NORMAL");
            case "HIGH":
                return LanguageManager.Gets("SETTING_QUALITY_HIGH");
        }
		return _quality;
    }
}
