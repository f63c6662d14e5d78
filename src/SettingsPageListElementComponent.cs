/*
 * Builds one page of the settings menu as a vertical select list whose elements are
 * SettingsListSelectElementComponent. Movement, presses and actions are forwarded to the list or
 * to its current element. Every selection saves the current user's data and then raises
 * elementSelected with the chosen model's id. Cleanup must run before the component is dropped so
 * the list's select handler is removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SettingsPageListElementComponent : ICleanup, IUpdatable
{
    private ListSelectComponent _settingListComponent;

    public event Action<string> elementSelected;

    public SettingsPageListElementComponent(GameObject parent, Vector3 position, List<SelectModel> selectModels, string[] controllerIds)
    {
        GameObject prefab = Singleton<ResourceManager>.instance.InstantiateByName("SETTINGS_PAGE_CONTAINER", position, parent);
       
        // The list's starting offset grows with the item count: 5 models give y = (5 - 1) * 50 =
        // 200.
        _settingListComponent = new ListSelectComponent(selectModels, prefab, new Vector3(0, (selectModels.Count - 1) * 50), typeof(SettingsListSelectElementComponent), false, selectModels.Count, 100, 260, controllerIds);
        _settingListComponent.select += _HandleElementSelected;
    }

    public void Cleanup()
    {
        _settingListComponent.select -= _HandleElementSelected;
        _settingListComponent.Cleanup();
        _settingListComponent = null;
    }

    public void PressCurrent()
    {
        // Presses the element's own control first, then runs the same save-and-notify path as a
        // selection, reported with controller id "KEYBOARD".
        ListSelectElementComponent currentItem = _settingListComponent.GetListElement(_settingListComponent.selectedIndex);
        currentItem.Pressed();
        _HandleElementSelected(_settingListComponent.selected, "KEYBOARD");
    }

    public void Move(Vector2 direction)
    {
        _settingListComponent.Move(direction);
    }

    public void SetSpecificItem(int index)
    {
        _settingListComponent.Select(index);
    }

    public bool HandleAction(string actionId, float value)
    {
        ListSelectElementComponent currentItem = _settingListComponent.GetListElement(_settingListComponent.selectedIndex);
        // The result tells the caller whether the current row consumed the input, for example a
        // slider taking LEFT/RIGHT.
        return currentItem.HandleAction(actionId, value);
    }

    public void Update()
    {
        _settingListComponent.Update();
    }

    private void _OnElementSelected(string elementId)
    {
        if (elementSelected != null)
        {
            elementSelected(elementId);
        }
    }

    private void _HandleElementSelected(SelectModel selectModel, string controllerId)
    {
        // The user is saved before listeners are notified, so anything reacting to elementSelected
        // sees saved data.
        Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
        _OnElementSelected(selectModel.id);
    }
}
