/*
 * Builds a controls overview card and fills it with a keyboard or controller layout chosen from
 * the device bound to a controller id.
 */
using UnityEngine;

public class ExplanationOverviewControlsItem : ScrollPanelItemRenderer
{
	public ExplanationOverviewControlsItem(SelectModel selectModelIn) : base(selectModelIn)
	{
		skin = Singleton<ResourceManager>.instance.InstantiateByName ("EXPLANATION_OVERVIEW_ITEM_CONTROLS");
	}

	public void SetControllerId(string controllerId)
	{
		InputViewProfile viewProfile = null;
		InControl.InputDevice controllerDevice = MonoBehaviourSingleton<ControllerManager>.instance.GetDeviceForControllerId (controllerId);
		if (controllerDevice != null) {
			viewProfile = Singleton<InputViewManager>.instance.GetInputViewProfile (controllerDevice.Name, true);
		} else {
			// With no device for the id, it falls back to the profile looked up by index 0.
			viewProfile = Singleton<InputViewManager>.instance.GetInputViewProfile (0);
		}

		// Keyboard profiles get the keyboard component, and any other profile type goes to the
		// generic controls component; both draw into this skin with the value 500.
		if (viewProfile.type == InputViewProfile.KEYBOARD) {
			new ControlsExplanationComponentKeyboard (skin, 500);
		} else {
			new ControlsExplanationComponent (skin, viewProfile, 500);
		}
	}
}
