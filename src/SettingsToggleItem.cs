/*
 * Shows a checkbox row with a tick when the model is on and a cross when it is off. A press flips
 * the model and redraws.
 */
using UnityEngine;

public class SettingsToggleItem : SettingsItem
{
    private GameObject _tick;
    private GameObject _cross;
    private SettingsToggleSelectModel _toggleModel;

    public SettingsToggleItem(GameObject skin, SelectModel model) : base (skin, model)
    {
        // Either child may be missing; _UpdateView skips a null one.
        _tick = WBTools.FindChildByNameRecursively(skin, "Checkbox/Tick");
        _cross = WBTools.FindChildByNameRecursively(skin, "Checkbox/Cross");
        _toggleModel = (SettingsToggleSelectModel)model;

        _UpdateView();
    }

    public override void Cleanup()
    {
        
    }

    public override void Pressed()
    {
        _toggleModel.Toggle();
        // The view is redrawn only here and in the constructor; changes made to the model
        // elsewhere are not shown until the next press.
        _UpdateView();
    }

    protected override void _UpdateView()
    {
        if(_cross != null)
        {
            _cross.SetActive(!_toggleModel.value);
        }

        if(_tick != null)
        {
            _tick.SetActive(_toggleModel.value);
        }
    }
}
