/*
 * Opens the popup type named by its model when the row is pressed. It keeps at most one such popup
 * open, and the reference is cleaned up and dropped when the popup reports close.
 */
using System;
using UnityEngine;

public class SettingsPopupItem : SettingsItem
{
    private BasePopup _popup;
    private SettingsPopupSelectModel _popupModel;

    public SettingsPopupItem(GameObject skin, SelectModel model) : base(skin, model)
    {
        _popupModel = (SettingsPopupSelectModel)model;
    }

    public override void Cleanup()
    {
        
    }

    public override void Pressed()
    {
        if (_popup == null)
        {
            // Creates the popup through its parameterless constructor and casts it to BasePopup,
            // so popupType must be a BasePopup subclass with such a constructor.
            _popup = (BasePopup)Activator.CreateInstance(_popupModel.popupType);
            _popup.close += _HandlePopupClosed;
            _popup.Open();
        }
    }
    
    private void _HandlePopupClosed(BasePopup basePopup)
    {
        _popup.Cleanup();
        _popup = null;
    }
}
