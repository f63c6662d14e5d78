/*
 * Shows a settings "apply" row that is dimmed to half opacity while its model is disabled. It
 * redraws on each change the model raises.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsApplyItem : SettingsItem
{
    private SettingsApplySelectModel _applyModel;
    private Image _background;
    private TextMeshProUGUI _title;

    public SettingsApplyItem(GameObject skin, SelectModel model) : base (skin, model)
    {
        _applyModel = (SettingsApplySelectModel)model;
        // This subscription is what keeps the row in sync; Cleanup removes it.
        _applyModel.change += _HandleApplyChanged;

        _background = WBTools.FindChildByName(skin, "Background").GetComponent<Image>();
        _title = WBTools.FindChildByName(skin, "Title").GetComponent<TextMeshProUGUI>();

        _UpdateView();
    }

    public override void Cleanup()
    {
        if (_applyModel != null)
        {
            _applyModel.change -= _HandleApplyChanged;
        }
        
        base.Cleanup();
    }

    protected override void _UpdateView()
    {
        // Background and title both go to alpha 0.5 when disabled and 1.0 when enabled.
        _background.color = new Color(1f, 1f, 1f, _applyModel.enabled ? 1.0f : 0.5f);
        _title.color = new Color(1f, 1f, 1f, _applyModel.enabled ? 1.0f : 0.5f);
    }

    private void _HandleApplyChanged(SettingsApplySelectModel model)
    {
        _UpdateView();
    }
}
