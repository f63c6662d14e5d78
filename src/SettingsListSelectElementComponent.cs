/*
 * Wraps one settings list entry. The model's concrete type picks both the prefab to load and the
 * SettingsItem subclass that drives it. SetSkin runs after the skin is instantiated: it creates
 * that item and fills in the icon, the localized title and the selection highlight. Update,
 * HandleAction and Pressed are forwarded to the item, and losing selection disables it. The type
 * checks in the constructor and in SetSkin follow the same order and must stay in step.
 */
using UnityEngine;
using TMPro;

internal class SettingsListSelectElementComponent: ListSelectElementComponent {

    private GameObject _selected;
    protected TextMeshProUGUI _label;
    private SettingsItemSelectModel _model;
    private SettingsItem _item;
    
	//=========================================================================
	// Construct / Destroy
	//-------------------------------------------------------------------------

    public SettingsListSelectElementComponent(SelectModel model): base(model, null) {
        _model = (SettingsItemSelectModel)model;
        if (_model is SettingsToggleSelectModel) {
            // The resource name set here is what the base class loads as the skin later passed to
            // SetSkin.
            resourceName = "SETTINGS_LIST_TOGGLE_ITEM";
        } else if (_model is SettingsMultipleSelectModel) {
            resourceName = "SETTINGS_LIST_MULTIPLE_ITEM";
        } else if (_model is SettingsPopupSelectModel) {
            resourceName = "SETTINGS_LIST_POPUP_ITEM";
        } else if (_model is SettingsSliderSelectModel) {
            resourceName = "SETTINGS_LIST_SLIDER_ITEM";
        } else if (_model is SettingsApplySelectModel) {
            resourceName = "SETTINGS_LIST_APPLY_ITEM";
        }
    }

	public override void Cleanup()
	{
        if(_item != null) {
            _item.Cleanup();
        }
		base.Cleanup();
	}

	//=========================================================================
	// Functions
	//-------------------------------------------------------------------------

	public override void SetSkin(GameObject skinIn) {
		base.SetSkin(skinIn);

        if (_model is SettingsToggleSelectModel) {
            // A model of none of these types leaves _item null, and every forwarding method below
            // then does nothing.
            _item = new SettingsToggleItem(skinIn, _model);
        } else if (_model is SettingsMultipleSelectModel) {
            _item = new SettingsMultipleItem(skinIn, _model);
        } else if (_model is SettingsPopupSelectModel) {
            _item = new SettingsPopupItem(skinIn, _model);
        } else if (_model is SettingsSliderSelectModel) {
            _item = new SettingsSliderItem(skinIn, _model);
        } else if (_model is SettingsApplySelectModel) {
            _item = new SettingsApplyItem(skinIn, _model);
        }

		if(_model.iconResourceName != null) {
			GameObject icon = WBTools.FindChildByName(skin, "Icon");
			// The icon prefab named by the model is created under the skin's "Icon" child.
			Singleton<ResourceManager>.instance.InstantiateByName(_model.iconResourceName, Vector3.zero, icon);
		}

        _label = WBTools.FindChildByName(skin, "Title").GetComponent<TextMeshProUGUI>();
        if (_label != null) {
            // The model's name is used as a localization key, not as display text.
            _label.text = LanguageManager.Gets(_model.name);
        }

        _selected = WBTools.FindChildByNameRecursively(skin, "Selected");

        _UpdateView();
	}

    public override void Update() {
        if (_item != null) {
            _item.Update();
        }

        base.Update();
    }

    /// <summary>
    /// Only the item decides whether an action is consumed; without an item the answer is false.
    /// </summary>
    public override bool HandleAction(string actionId, float value) {
        if (_item != null) {
            return _item.HandleAction(actionId, value);
        }

        return false;
    }

    public override void Pressed()
    {
        if (_item != null) {
            _item.Pressed();
        }
    }

    protected override void _UpdateView()
    {
        if (_selected != null)
        {
            if (selected)
            {
                _selected.SetActive(true);
            }
            else
            {
                _selected.SetActive(false);
            }
        }
    }

    protected override void _SetSelected(bool value) {
        base._SetSelected(value);

        // Deselecting calls Disable on the item, which for a slider stops any held-key repeat.
        if(value == false && _item != null) {
            _item.Disable();
        }
    }
}
