/*
 * Holds a boolean setting that only changes through Toggle, which flips it and raises change.
 */
using System;

public class SettingsToggleSelectModel : SettingsItemSelectModel
{
    public SettingsToggleSelectModel(bool originalValue, string idIn, string nameIn, string resourceNameIn = null) : base(idIn, nameIn, resourceNameIn)
    {
        value = originalValue;
    }

    public event Action<SettingsItemSelectModel> change;

    public bool value { get; private set; }

    public void Toggle() {
        // Each call inverts the value, so two presses return it to where it started.
        value = !value;
        _OnChange();
    }

    private void _OnChange() {
        if (change != null) {
            change(this);
        }
    }
}
