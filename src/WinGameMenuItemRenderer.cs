/*
 * Menu entry for the win-game popup. Its skin has Selected and Deselected children, and once
 * SetSkin has run, the selected flag decides which one is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinGameMenuItemRenderer : ListSelectElementComponent {
    private GameObject _selectedObject;
    private GameObject _deselectedObject;
    
    private TMPro.TextMeshProUGUI _labelSelected;
    private TMPro.TextMeshProUGUI _labelDeselected;
    
    public WinGameMenuItemRenderer(SelectModel selectModel) : base(selectModel, "WIN_GAME_POPUP_MENU_ITEM") {

    }

    public override void SetSkin(GameObject skinIn) {
        base.SetSkin(skinIn);

        _selectedObject = WBTools.FindChildByName(skin, "Selected");
        _deselectedObject = WBTools.FindChildByName(skin, "Deselected");
        
        _labelSelected = WBTools.FindChildByName(_selectedObject, "Label").GetComponent<TMPro.TextMeshProUGUI>();
        // Both labels get the same localised text from data.name, so a change in selection only
        // changes which child is shown.
        _labelSelected.text = LanguageManager.Gets(data.name);

        _labelDeselected = WBTools.FindChildByName(_deselectedObject, "Label").GetComponent<TMPro.TextMeshProUGUI>();
        _labelDeselected.text = LanguageManager.Gets(data.name);

        _UpdateView();
    }

    protected override void _UpdateView() {
        // The null checks let this run before SetSkin has found the children, while both fields
        // are still null.
        if (_selectedObject != null) {
            _selectedObject.SetActive(selected);
        }

        if (_deselectedObject != null) {
            _deselectedObject.SetActive(!selected);
        }
    }
}
