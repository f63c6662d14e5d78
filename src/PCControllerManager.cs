/*
 * Assigns up to four InControl devices to fixed player slots. Attach and detach events from
 * InputManager only mark the slots dirty and push a deadline out by _CONTROLLER_UPDATE_DELAY;
 * Update rebuilds the slots once the deadline passes, so a burst of events leads to one rebuild. A
 * locked slot keeps its device through a rebuild even when that device is unplugged, and such a
 * slot raises deviceDisconnected and opens one popup until every slot holds an attached device
 * again. Init fills the slots from devices already connected, and Cleanup removes the InputManager
 * handlers.
 */
using UnityEngine;

/// <inheritdoc />
public class PCControllerManager : IControllerManager, ICleanup, IUpdatable
{
    /// <inheritdoc />
    public event System.Action devicesUpdatePending;

    /// <inheritdoc />
    public event System.Action<bool> devicesUpdated;

    /// <inheritdoc />
    public event System.Action deviceDisconnected;

    /// <inheritdoc />
    public event System.Action deviceLocksUpdated;

    /// <inheritdoc />
    public event System.Action disconnectPopupClosed;

    /// <summary>
    /// Seconds of real time to wait after the last attach or detach event before rebuilding; each
    /// new event restarts the wait.
    /// </summary>
    private float _CONTROLLER_UPDATE_DELAY = 1f;


    /// <summary>
    /// Value of Time.realtimeSinceStartup at the last rebuild or at Init.
    /// </summary>
    private float _lastUpdateTime;
    /// <summary>
    /// Index is the player slot, in the same order as ControllerManager.controllerNames.
    /// </summary>
    private InControl.InputDevice[] _inputDevices = new InControl.InputDevice[4];
    /// <summary>
    /// Lock flag per slot, parallel to _inputDevices.
    /// </summary>
    private bool[] _lockedDevices = new bool[4];
    private float _timeUntilUpdate;
    /// <summary>
    /// Set by the device handlers; Update rebuilds only while it is true, and _UpdateSlots clears
    /// it.
    /// </summary>
    private bool _dirty;
    /// <summary>
    /// At most one disconnect popup; null when none is open.
    /// </summary>
    private MessagePopup _disconnectPopup;


    /// <inheritdoc />
    public InControl.InputDevice[] inputDevices
    {
        get
        {
            return _inputDevices;
        }
    }

    /// <inheritdoc />
    public InControl.InputDevice firstDevice
    {
        get
        {
            return _GetFirstDevice();
        }
    }

    /// <inheritdoc />
    public int deviceCount
    {
        get
        {
            return _GetDeviceCount();
        }
    }

    /// <inheritdoc />
    public float lastUpdateTime
    {
        get
        {
            return _lastUpdateTime;
        }
    }


    // 		INITIALIZATION        /////////////////////////////////////////////////////////////////////////////////////
    public PCControllerManager()
    {
        // Subscribed at construction; Cleanup removes both handlers.
        InControl.InputManager.OnDeviceAttached += _HandleDeviceAttached;
        InControl.InputManager.OnDeviceDetached += _HandleDeviceDetached;
    }

    /// <inheritdoc />
    public void Init()
    {
        _AddInitialDevices();
    }
    // 		-- end -- INITIALIZATION -- end -- //


    // 		PUBLIC METHODS        /////////////////////////////////////////////////////////////////////////////////////
    /// <inheritdoc />
    public void Cleanup()
    {
        InControl.InputManager.OnDeviceAttached -= _HandleDeviceAttached;
        InControl.InputManager.OnDeviceDetached -= _HandleDeviceDetached;

        _CleanupDisconnectPopup();
    }

    /// <inheritdoc />
    public InControl.InputDevice GetDeviceForControllerId(string controllerId)
    {
        // A controller name's position in controllerNames is its slot; an unknown name gives -1
        // and returns null.
        int index = System.Array.IndexOf(ControllerManager.controllerNames, controllerId);
        if (index >= 0 && index < inputDevices.Length)
        {
            return inputDevices[index];
        }

        return null;
    }

    /// <inheritdoc />
    public void Update()
    {
        // Uses realtimeSinceStartup, so the delay runs on real time, not scaled game time.
        if (_dirty && Time.realtimeSinceStartup >= _timeUntilUpdate)
        {
            _UpdateSlots();
        }
    }

    /// <inheritdoc />
    public void LockControllerSlot(int slot)
    {
        // An out-of-range slot changes nothing, though deviceLocksUpdated is still raised.
        if (slot >= 0 && slot < _lockedDevices.Length)
        {
            _lockedDevices[slot] = true;
        }

        _OnDeviceLocksUpdated();
    }

    /// <inheritdoc />
    public bool IsSlotLocked(int slot)
    {
        return _lockedDevices[slot];
    }

    /// <inheritdoc />
    public void LockControllerSlotById(string controllerId)
    {
        // An unknown id gives -1, which LockControllerSlot ignores.
        int index = new System.Collections.Generic.List<string>(ControllerManager.controllerNames).IndexOf(controllerId);
        LockControllerSlot(index);
    }

    /// <inheritdoc />
    public void UnlockControllerSlots()
    {
        for (int i = 0; i < _lockedDevices.Length; i++)
        {
            _lockedDevices[i] = false;
        }

        _OnDeviceLocksUpdated();
    }

    /// <inheritdoc />
    public void Reset()
    {
        // Clears every slot and lock, then rebuilds right away instead of waiting for the delay.
        for (int i = 0; i < inputDevices.Length; i++)
        {
            inputDevices[i] = null;
            _lockedDevices[i] = false;
        }

        _OnDeviceLocksUpdated();

        _UpdateSlots();
    }

    /// <inheritdoc />
    public int GetKeyboardSlot()
    {
        // Returns the first empty or unplugged slot; when all four hold attached devices it
        // returns 4, one past the last slot.
        for (int i = 0; i < inputDevices.Length; i++)
        {
            if (inputDevices[i] == null || !inputDevices[i].IsAttached)
            {
                return i;
            }
        }

        return inputDevices.Length;
    }
    // 		-- end -- PUBLIC METHODS -- end -- //

    // 		PRIVATE METHODS        /////////////////////////////////////////////////////////////////////////////////////
    private void _UpdateSlots()
    {
        _lastUpdateTime = Time.realtimeSinceStartup;

        // get all devices
        var devices = _GetAllDevicesSorted();

        // remove disconnected
        for (int i = 0; i < inputDevices.Length; i++)
        {
            // Only unlocked slots are emptied; locked ones keep their device object, attached or
            // not, for the matching step below.
            if (!_lockedDevices[i])
            {
                inputDevices[i] = null;
            }
        }

        // keep current and detached (in same slot)
        for (int i = 0; i < inputDevices.Length; i++)
        {
            for (int j = 0; j < devices.Count; j++)
            {
                // Matching on Name and id rather than on the object lets a new device object with
                // the same name and id take over a locked slot.
                if (inputDevices[i] != null && devices[j] != null && inputDevices[i].Name == devices[j].Name &&
                    inputDevices[i].id == devices[j].id)
                {
                    inputDevices[i] = devices[j];
                }
            }
        }

        // clear not attached in slots
        for (int i = 0; i < inputDevices.Length; i++)
        {
            if (!_lockedDevices[i] && inputDevices[i] != null && !inputDevices[i].IsAttached)
            {
                inputDevices[i] = null;
            }
        }

        // add new in available slots
        for (int i = 0; i < devices.Count; i++)
        {
            var device = devices[i];

            // _AttachDevice skips a device already in a slot with the same name and id, so kept
            // devices are not placed twice; new ones fill free slots in sorted order.
            if (device.IsAttached && device.IsSupportedOnThisPlatform)
            {
                _AttachDevice(device);
            }
        }

        // check if we have disconnected
        bool disconnected = false;
        for (int i = 0; i < inputDevices.Length; i++)
        {
            // Only a locked slot can hold an unattached device here, because unlocked slots were
            // refilled with attached devices only.
            if (inputDevices[i] != null && !inputDevices[i].IsAttached)
            {
                disconnected = true;
                _OnDeviceDisconnected();

                // The loop stops at the first such slot, so the popup names a single controller.
                if (_disconnectPopup == null)
                {
                    var replacements = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "{controllerName}", _ReplaceControllerName(inputDevices[i].Name) }
                    };
                    _disconnectPopup = new MessagePopup(LanguageManager.Gets("POPUP_ERROR_CONTROLLER_DISCONNECTED_TITLE"),
                        LanguageManager.instance.GetById("POPUP_ERROR_CONTROLLER_DISCONNECTED_MESSAGE", replacements), false, true);
                    _disconnectPopup.close += _HandleDisconnectClosed;
                    _disconnectPopup.Open();
                }

                break;
            }
        }

        // _disconnectPopup itself is cleared in _HandleDisconnectClosed, not here.
        if (!disconnected)
        {
            if (_disconnectPopup != null)
            {
                _disconnectPopup.Close();
            }
        }

        _OnDevicesUpdated(disconnected);
        _dirty = false;
    }

    /// <summary>
    /// Only the exact name "XInput Controller" is renamed; every other name passes through.
    /// </summary>
    private string _ReplaceControllerName(string name)
    {
        // for now replace XBOne Driver with name we found in artwork
        // this may need to be api independent if we use other controllers
        if (name == "XInput Controller")
            return "Xbox Controller";
        return name;
    }

    private System.Collections.Generic.List<InControl.InputDevice> _GetAllDevicesSorted()
    {
        // A copy, so sorting does not reorder InputManager.Devices.
        var devices = new System.Collections.Generic.List<InControl.InputDevice>(InControl.InputManager.Devices);
        var updatedButKnownDevices = new System.Collections.Generic.List<InControl.InputDevice>();
        for (int j = 0; j < devices.Count; j++)
        {
            InControl.InputDevice rawDevice = devices[j];

            // Give correct device its original id
            for (int i = 0; i < inputDevices.Length; i++)
            {
                InControl.InputDevice knownDevice = inputDevices[i];
                // First pass: devices already in a slot keep their id.
                if (knownDevice == rawDevice)
                {
                    updatedButKnownDevices.Add(rawDevice);
                }
            }
        }

        for (int j = 0; j < devices.Count; j++)
        {
            InControl.InputDevice rawDevice = devices[j];

            // Others get new id
            if (!updatedButKnownDevices.Contains(rawDevice))
            {
                // Second pass: other devices take the lowest id not yet held by a device of the
                // same name. Example: one known "Pad" with id 1 leaves id 0 free, so a new "Pad"
                // gets 0 and the next one gets 2.
                int newId = 0;
                while (updatedButKnownDevices.Exists(d => d.Name == rawDevice.Name && d.id == newId))
                    newId++;

                rawDevice.id = newId;
                updatedButKnownDevices.Add(rawDevice);
            }
        }

        // List.Sort is not stable, so devices with the same score may come out in any order.
        devices.Sort(_SortDevice);

        return devices;
    }

    private int _SortDevice(InControl.InputDevice deviceA, InControl.InputDevice deviceB)
    {
        // Negated so higher scores come first.
        return -_GetDeviceScore(deviceA).CompareTo(_GetDeviceScore(deviceB));
    }

    /// <summary>
    /// Unattached or unsupported devices score 0 and sort last; names containing "xbox" or "xinput"
    /// score 3, "station" 2, anything else 1. Example: "XInput Controller" scores 3.
    /// </summary>
    private int _GetDeviceScore(InControl.InputDevice device)
    {
        if (!device.IsAttached || !device.IsSupportedOnThisPlatform)
            return 0;

        if (device.Name.ToLower().Contains("xbox") || device.Name.ToLower().Contains("xinput"))
            return 3;

        if (device.Name.ToLower().Contains("station"))
            return 2;

        return 1;
    }

    private void _AddInitialDevices()
    {
        // Locks are cleared but slots are not, so on a first call attached devices fill slots 0 to
        // 3 in sorted order and any beyond four get no slot.
        _lastUpdateTime = Time.realtimeSinceStartup;
        for (int i = 0; i < _lockedDevices.Length; i++)
        {
            _lockedDevices[i] = false;
        }

        _OnDeviceLocksUpdated();

        var devices = _GetAllDevicesSorted();
        for (int i = 0; i < devices.Count; i++)
        {
            var device = devices[i];
            if (device.IsAttached && device.IsSupportedOnThisPlatform)
            {
                _AttachDevice(devices[i]);
            }
        }
    }

    private void _OnDeviceUpdatePending()
    {
        if (devicesUpdatePending != null)
        {
            devicesUpdatePending();
        }
    }

    private void _OnDevicesUpdated(bool controllersDisconnected)
    {
        if (devicesUpdated != null)
        {
            devicesUpdated(controllersDisconnected);
        }
    }

    private void _OnDevicesUpdatePending()
    {
        if (devicesUpdatePending != null)
        {
            devicesUpdatePending();
        }
    }

    private void _OnDeviceDisconnected()
    {
        if (deviceDisconnected != null)
        {
            deviceDisconnected();
        }
    }

    private void _OnDeviceLocksUpdated()
    {
        if (deviceLocksUpdated != null)
        {
            deviceLocksUpdated();
        }
    }

    private void _OnDisconnectPopupClosed()
    {
        if (disconnectPopupClosed != null)
        {
            disconnectPopupClosed();
        }
    }

    private void _AttachDevice(InControl.InputDevice inputDevice)
    {
        OnScreenLog.Add("_AttachDevice(): " + inputDevice.Name);
        if (inputDevice.IsAttached)
        {
            // if we have the device do not replace it
            int currentSlot = -1;
            for (int i = 0; i < inputDevices.Length; i++)
            {
                if (inputDevices[i] != null && inputDevices[i].Name == inputDevice.Name &&
                    inputDevices[i].id == inputDevice.id)
                {
                    currentSlot = i;
                    break;
                }
            }

            // if not in slot add at first available slot
            if (currentSlot == -1)
            {
                // When all four slots are taken, the device gets no slot.
                for (int i = 0; i < inputDevices.Length; i++)
                {
                    if (inputDevices[i] == null)
                    {
                        inputDevices[i] = inputDevice;
                        break;
                    }
                }
            }
            else
            {
                // if in slot replace it (not should actually happen, as detached should be before attach again)
                inputDevices[currentSlot] = inputDevice;
            }
        }
    }


    // 		HANDLERS        /////////////////////////////////////////////////////////////////////////////////////
    private void _HandleDeviceAttached(InControl.InputDevice inputDevice)
    {
        OnScreenLog.Add("_HandleDeviceAttached(): " + inputDevice.Name);

        // Each event moves the deadline, so several events close together lead to one rebuild
        // after the last of them.
        _timeUntilUpdate = Time.realtimeSinceStartup + _CONTROLLER_UPDATE_DELAY;
        _OnDevicesUpdatePending();
        _dirty = true;
    }

    private void _HandleDeviceDetached(InControl.InputDevice inputDevice)
    {
        OnScreenLog.Add("_HandleDeviceDetached(): " + inputDevice.Name);

        _timeUntilUpdate = Time.realtimeSinceStartup + _CONTROLLER_UPDATE_DELAY;
        _OnDevicesUpdatePending();
        _dirty = true;
    }

    private void _HandleControllerDisconnected()
    {
        OnScreenLog.Add("_HandleControllerDisconnected()");

        _timeUntilUpdate = Time.realtimeSinceStartup + _CONTROLLER_UPDATE_DELAY;
        _OnDevicesUpdatePending();
        _dirty = true;
    }

    /// <summary>
    /// Runs whenever the popup closes; listeners are told first, then the popup is released so a
    /// later disconnect can open a new one.
    /// </summary>
    private void _HandleDisconnectClosed(BasePopup obj)
    {
        _OnDisconnectPopupClosed();
        _CleanupDisconnectPopup();
    }

    private void _CleanupDisconnectPopup()
    {
        if (_disconnectPopup != null)
        {
            // Unsubscribes before Cleanup so the handler cannot fire on a released popup.
            _disconnectPopup.close -= _HandleDisconnectClosed;
            _disconnectPopup.Cleanup();
            _disconnectPopup = null;
        }
    }
    // 		-- end -- HANDLERS -- end -- //


    // 		GETTERS        /////////////////////////////////////////////////////////////////////////////////////////
    private InControl.InputDevice _GetFirstDevice()
    {
        // Prefers a locked slot with an attached device, in slot order, before any other attached
        // slot.
        for (int i = 0; i < _lockedDevices.Length; i++)
        {
            if (_lockedDevices[i] && inputDevices[i] != null && inputDevices[i].IsAttached)
            {
                return inputDevices[i];
            }
        }

        for (int i = 0; i < inputDevices.Length; i++)
        {
            if (inputDevices[i] != null && inputDevices[i].IsAttached)
            {
                return inputDevices[i];
            }
        }

        return null;
    }

    private int _GetDeviceCount()
    {
        int count = 0;
        for (int i = 0; i < inputDevices.Length; i++)
        {
            // Locked slots holding an unplugged device are not counted.
            if (inputDevices[i] != null && inputDevices[i].IsAttached)
            {
                count++;
            }
        }

        return count;
    }
    // 		-- end -- GETTERS -- end -- //
}
