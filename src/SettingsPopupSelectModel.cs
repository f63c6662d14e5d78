/*
 * Settings model that carries the popup type a SettingsPopupItem opens when pressed.
 */
using System;

public class SettingsPopupSelectModel : SettingsItemSelectModel
{
    public Type popupType { get; private set; }

    public SettingsPopupSelectModel(string idIn, string nameIn, Type popupTypeIn, string resourceNameIn = null) : base(idIn, nameIn, resourceNameIn)
    {
        popupType = popupTypeIn;
    }
}
