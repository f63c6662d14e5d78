/*
 * One language choice in a multiple-select row. The label is both the value and the displayed
 * name, and it is shown as a resource rather than as text.
 */
using UnityEngine;

public class SettingsLanguageSelectItemModel : SettingsMultipleSelectItemModel {

    private string _label;
    public string language { get; private set; }
    public string locale { get; private set; }

    public SettingsLanguageSelectItemModel(string label ,string languageIn, string localeIn) {
        _label = label;
        language = languageIn;
        locale = localeIn;
        // Makes SettingsMultipleItem instantiate a resource named by the label instead of writing
        // it into the value text.
        useNameAsResource = true;
    }
    
    public override object GetValue() {
        return _label;
    }
    
    public override string GetName() {
        return _label;
    }
}
