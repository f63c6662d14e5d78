/*
 * Chooses the active input view profile and pushes its text replacements to LanguageManager.
 * Profiles are registered under integer ids, controller names are mapped to those ids, and a
 * default profile can back up a lookup that misses. Setting autoUpdate to true subscribes to
 * ControllerManager's devicesUpdated and applies the profile for the first device's name, or the
 * KEYBOARD id when there is no device. Each applied profile raises profileChanged.
 */
using System.Collections.Generic;
using UnityEngine;
using InControl;
using System;

/// <summary>
/// Singleton which manages the input view profile for the active controller.
/// </summary>
public class InputViewManager : Singleton<InputViewManager>
{
    /// <summary>
    /// Set only by UpdateInputViews; it keeps its last value when a lookup finds neither a profile
    /// nor a default.
    /// </summary>
    public InputViewProfile currentProfile;

    /// <summary>
    /// Keyed by profile id such as InputViewProfile.KEYBOARD; Dictionary.Add in the register
    /// methods throws on a repeated id or controller name.
    /// </summary>
    private Dictionary<int, InputViewProfile> _profiles;
    private Dictionary<string, int> _profileByControllerName;
    private bool _autoUpdate;
    private InputViewProfile _defaultProfile;

    public InputViewManager()
    {
        _profiles = new Dictionary<int, InputViewProfile>();
        _profileByControllerName = new Dictionary<string, int>();
    }

    public event Action profileChanged;

    public bool autoUpdate
    {
        get
        {
            return _autoUpdate;
        }
        set
        {
            _SetAutoUpdate(value);
        }
    }

    /// <summary>
    /// Unsubscribes only if ControllerManager still exists; removing a handler that was never added
    /// does nothing.
    /// </summary>
    public override void Cleanup()
    {
        if (MonoBehaviourSingleton<ControllerManager>.exists)
        {
            MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdated -= _HandleDevicesUpdated;
        }
    }

    public void Init()
    {

    }

    public void UpdateInputViews(string controllerName, bool allowDefault = true)
    {
        if (_profileByControllerName.ContainsKey(controllerName))
        {
            // Only the id is forwarded, so the int overload runs with allowDefault true, and a
            // name mapped to an unregistered id falls back to the default even when the caller
            // passed false.
            UpdateInputViews(_profileByControllerName[controllerName]);
        }
        else if (allowDefault == true && _defaultProfile != null)
        {
            currentProfile = _defaultProfile;
            Singleton<LanguageManager>.instance.RegisterGlobalReplacements(currentProfile.GetTextReplacements());
            _OnProfileChanged();
        }
    }

    /// <summary>
    /// Applying a profile sets currentProfile, hands its replacements to LanguageManager and then
    /// raises profileChanged, so listeners run after the replacements are registered.
    /// </summary>
    public void UpdateInputViews(int profileId, bool allowDefault = true)
    {
        if (_profiles.ContainsKey(profileId))
        {
            currentProfile = _profiles[profileId];
            Singleton<LanguageManager>.instance.RegisterGlobalReplacements(currentProfile.GetTextReplacements());
            _OnProfileChanged();
        }
        else if (allowDefault == true && _defaultProfile != null)
        {
            currentProfile = _defaultProfile;
            Singleton<LanguageManager>.instance.RegisterGlobalReplacements(currentProfile.GetTextReplacements());
            _OnProfileChanged();
        }
    }

    public int GetInputViewProfileId(string controllerName)
    {
        if (_profileByControllerName.ContainsKey(controllerName))
        {
            return _profileByControllerName[controllerName];
        }

        // -1 marks a controller name with no mapping.
        return -1;
    }

    public InputViewProfile GetInputViewProfile(string controllerName, bool allowDefault = true)
    {
        if (_profileByControllerName.ContainsKey(controllerName))
        {
            // A name mapped to an id with no registered profile makes this indexer throw
            // KeyNotFoundException.
            return _profiles[_profileByControllerName[controllerName]];
        }
        else if (allowDefault == true && _defaultProfile != null)
        {
            return _defaultProfile;
        }

        return null;
    }

    public InputViewProfile GetInputViewProfile(int profileId)
    {
        if (_profiles.ContainsKey(profileId))
        {
            return _profiles[profileId];
        }

        return null;
    }

    public void RegisterInputViewProfile(int profile, InputViewProfile inputViewProfile)
    {
        _profiles.Add(profile, inputViewProfile);
    }

    public void RegisterControllerName(string controllerName, int profile)
    {
        _profileByControllerName.Add(controllerName, profile);
    }

    public void RegisterDefaultProfile(InputViewProfile profile)
    {
        _defaultProfile = profile;
    }

    private void _UpdateMainControllerView()
    {
        // Only the first device decides the view; with none present, the keyboard profile id 0 is
        // applied.
        InputDevice controller = MonoBehaviourSingleton<ControllerManager>.instance.firstDevice;
        if (controller != null)
        {
            Singleton<InputViewManager>.instance.UpdateInputViews(controller.Name);
        }
        else
        {
            Singleton<InputViewManager>.instance.UpdateInputViews(InputViewProfile.KEYBOARD);
        }
    }

    private void _OnProfileChanged()
    {
        if (profileChanged != null)
        {
            profileChanged();
        }
    }

    private void _HandleDevicesUpdated(bool devicesDisconnected)
    {
        _UpdateMainControllerView();
    }

    private void _SetAutoUpdate(bool autoUpdate)
    {
        // Setting the same value again does nothing, so this setter never adds the handler twice.
        if (_autoUpdate != autoUpdate)
        {
            _autoUpdate = autoUpdate;

            if (_autoUpdate)
            {
                MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdated += _HandleDevicesUpdated;
                // Refreshes at once so the view matches the devices present before the next
                // devicesUpdated arrives.
                _UpdateMainControllerView();
            }
            else
            {
                MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdated -= _HandleDevicesUpdated;
            }
        }
    }
}
