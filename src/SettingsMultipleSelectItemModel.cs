/*
 * Base for one option in a multiple-select row, with an empty name and a null value by default.
 */
using System;

public class SettingsMultipleSelectItemModel
{
    public bool useNameAsResource { get; protected set; }

    public SettingsMultipleSelectItemModel() {
    }
    
    public virtual object GetValue() {
        return null;
    }

    public virtual string GetName() {
        return String.Empty;
    }
}
