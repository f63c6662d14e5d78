/*
 * Drives a settings row that cycles through a list of options with left/right input or
 * next/previous buttons. Each step moves the model, redraws the current option, and plays a
 * randomly chosen menu sound. An option is displayed either as text or as a resource instantiated
 * into an icon container, depending on its useNameAsResource flag.
 */
using UnityEngine;
using TMPro;

public class SettingsMultipleItem : SettingsItem
{
    private SettingsMultipleSelectModel _multipleSelectModel;
    private TextMeshProUGUI _currentItemName;
    private MouseEventHandler _nextMouseHandler;
    private MouseEventHandler _previousMouseHandler;
    private GameObject _iconContainer;

    public SettingsMultipleItem(GameObject skin, SelectModel model) : base (skin, model)
    {
        _multipleSelectModel = (SettingsMultipleSelectModel)model;

        _currentItemName = WBTools.FindChildByName(skin, "Setting/Value").GetComponent<TextMeshProUGUI>();
        _iconContainer = WBTools.FindChildByName(skin, "Setting/IconContainer");

        // MouseEventHandler components are added to the skin's buttons here; Cleanup only
        // unsubscribes from them.
        _nextMouseHandler = WBTools.FindChildByName(skin, "Setting/ButtonNext").AddComponent<MouseEventHandler>();
        _nextMouseHandler.click += _HandleNextClicked;

        _previousMouseHandler = WBTools.FindChildByName(skin, "Setting/ButtonPrevious").AddComponent<MouseEventHandler>();
        _previousMouseHandler.click += _HandlePreviousClicked;

        _UpdateView();
    }

    public override void Cleanup()
    {
        if (_nextMouseHandler != null)
        {
            _nextMouseHandler.click -= _HandleNextClicked;
        }

        if (_previousMouseHandler != null)
        {
            _previousMouseHandler.click -= _HandlePreviousClicked;
        }

        base.Cleanup();
    }

    public override bool HandleAction(string actionId, float value)
    {
        // Only a press (value above zero) steps; a release with value 0 falls through and is
        // reported as not consumed.
        if (actionId == "LEFT" && value > 0f)
        {
            _multipleSelectModel.Previous();
            _UpdateView();
            _PlayUIAudio();
            return true;
        }
        else if (actionId == "RIGHT" && value > 0f)
        {
            _multipleSelectModel.Next();
            _UpdateView();
            _PlayUIAudio();
            return true;
        }

        return false;
    }

    protected override void _UpdateView()
    {
        // Clears the previous option's icon before showing the new one, so icons do not pile up on
        // repeated steps.
        foreach(Transform child in _iconContainer.transform){
            Object.Destroy(child.gameObject);
        }
        
        // Text and icon are mutually exclusive: the label is hidden whenever the option is shown
        // as a resource.
        _currentItemName.gameObject.SetActive(!_multipleSelectModel.currentItem.useNameAsResource);
        if (_multipleSelectModel.currentItem.useNameAsResource)
        {
            Singleton<ResourceManager>.instance.InstantiateByName(_multipleSelectModel.currentItem.GetName(), Vector3.zero, _iconContainer);
        }
        else
        {
            _currentItemName.text = _multipleSelectModel.currentItem.GetName();
        }
    }

    private void _PlayUIAudio()
    {
        // One of four menu-select sounds is picked at random for each step.
        new LocalRandomAudioEffect(new string[] { AudioName.MENU_SELECT_01, AudioName.MENU_SELECT_02, AudioName.MENU_SELECT_03, AudioName.MENU_SELECT_04 },
            1f, 0f, 0.95f, 1.05f, false, false, true).Start();
    }

    private void _HandleNextClicked()
    {
        _multipleSelectModel.Next();
        _UpdateView();
        _PlayUIAudio();
    }

    private void _HandlePreviousClicked()
    {
        _multipleSelectModel.Previous();
        _UpdateView();
        _PlayUIAudio();
    }
}
