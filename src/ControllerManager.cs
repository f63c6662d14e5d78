/*
 * Exposes controller slots and device state as a persistent singleton component, handing every
 * call to a PCControllerManager created in the constructor. The constructor subscribes to the five
 * events of that implementation, and each private handler re-raises the matching public event, so
 * listeners attach here rather than to the implementation. Awake marks the object to survive scene
 * loads and then runs Init. Cleanup tears down the implementation before the base singleton
 * cleanup.
 */
using UnityEngine;
using InControl;
using System;
using System.Collections.Generic;

public class ControllerManager : MonoBehaviourSingleton<ControllerManager>, IControllerManager, ICleanup, IUpdatable
{
    public static string[] controllerNames = new string[4] { 
        "CONTROLLER_1", 
        "CONTROLLER_2", 
        "CONTROLLER_3", 
        "CONTROLLER_4" 
    };

    public List<string> usedControllers;
    private IControllerManager _implementation;

    /// <summary>
    /// Runs when the component object is constructed, before Awake, so the implementation and its
    /// event wiring exist before Init is called.
    /// </summary>
    public ControllerManager()
    {        
        _implementation = new PCControllerManager();

        // The handlers are attached once, here, so every event raised by the implementation
        // reaches this object's listeners for its whole life.
        _implementation.devicesUpdatePending += _HandleDevicesUpdatePending;
        _implementation.devicesUpdated += _HandleDevicesUpdated;
        _implementation.deviceDisconnected += _HandleDeviceDisconnected;
        _implementation.deviceLocksUpdated += _HandleDeviceLocksUpdated;
        _implementation.disconnectPopupClosed += _HandleDisconnectPopupClosed;
    }

    public event Action devicesUpdatePending;
    public event Action<bool> devicesUpdated;
    public event Action deviceDisconnected;
    public event Action deviceLocksUpdated;
    public event Action disconnectPopupClosed;

    public InputDevice[] inputDevices
    {
        get
        {
            return _implementation.inputDevices;
        }
    }

    public InputDevice firstDevice
    {
        get
        {
            return _implementation.firstDevice;
        }
    }

    public int deviceCount
    {
        get
        {
            return _implementation.deviceCount;
        }
    }

    public float lastUpdateTime
    {
        get
        {
            return _implementation.lastUpdateTime;
        }
    }


    void Awake()
    {
        // DontDestroyOnLoad is applied before Init, so the implementation is set up on an object
        // that already persists across scenes.
        DontDestroyOnLoad(gameObject);

        Init();
    }

    public void Init()
    {
        _implementation.Init();
    }

    /// <summary>
    /// The implementation is cleaned first, then the base singleton cleanup runs.
    /// </summary>
    public override void Cleanup()
    {
        _implementation.Cleanup();
        base.Cleanup(); 
    }

    public InputDevice GetDeviceForControllerId(string controllerId)
    {
        return _implementation.GetDeviceForControllerId(controllerId);
    }

    /// <summary>
    /// Per-frame device work lives in the implementation; this only forwards the call.
    /// </summary>
    public void Update()
    {
        _implementation.Update();
    }

    public void LockControllerSlot(int slot)
    {
        _implementation.LockControllerSlot(slot);
    }

    public bool IsSlotLocked(int slot)
    {
        return _implementation.IsSlotLocked(slot);
    }

    public void LockControllerSlotById(string controllerId)
    {
        _implementation.LockControllerSlotById(controllerId);
    }

    public void UnlockControllerSlots()
    {
        _implementation.UnlockControllerSlots();
    }

    public void Reset()
    {
        _implementation.Reset();
    }

    public int GetKeyboardSlot()
    {
        return _implementation.GetKeyboardSlot();
    }

    /// <summary>
    /// Each handler checks for subscribers, so a raise with no listeners does nothing.
    /// </summary>
    private void _HandleDisconnectPopupClosed()
    {
        if (disconnectPopupClosed != null)
        {
            disconnectPopupClosed();
        }
    }

    private void _HandleDeviceLocksUpdated()
    {
        if (deviceLocksUpdated != null)
        {
            deviceLocksUpdated();
        }
    }

    private void _HandleDeviceDisconnected()
    {
        if (deviceDisconnected != null)
        {
            deviceDisconnected();
        }
    }

    /// <summary>
    /// The bool from the implementation is passed through unchanged; InputViewManager receives it
    /// under the name devicesDisconnected.
    /// </summary>
    private void _HandleDevicesUpdated(bool obj)
    {
        if (devicesUpdated != null)
        {
            devicesUpdated(obj);
        }
    }

    private void _HandleDevicesUpdatePending()
    {
        if (devicesUpdatePending != null)
        {
            devicesUpdatePending();
        }
    }
}
