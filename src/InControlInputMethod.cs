/*
 * Turns changes on InControl device controls into input events for the controller slots held by
 * ControllerManager. Init, run from Start or lazily from Update, needs a GameObject named
 * "InControl" and then caches a name string for every control index. Each Update walks every
 * non-null slot device and every cached index, fetches the matching control and passes the name,
 * the slot's controller id and the value to _OnInput whenever that control reports HasChanged.
 */
using InControl;
using UnityEngine;

public class InControlInputMethod : AbstractInputMethod
{
    /// <summary>
    /// Indices below this are read as InputControlType values; from here up to _CONTROL_TYPE_COUNT
    /// they are read as AxisInputControlType values.
    /// </summary>
    private const int _AXIS_CONTROL_START = 520;
    private const int _CONTROL_TYPE_COUNT = 527;

    private bool _initialized = false;
    /// <summary>
    /// Update indexes this array by slot, so slot 0 reports as CONTROLLER_1 and ControllerManager
    /// must hold no more slots than there are entries.
    /// </summary>
    private string[] _controllerNames = new string[4] { 
        "CONTROLLER_1", 
        "CONTROLLER_2", 
        "CONTROLLER_3", 
        "CONTROLLER_4" 
    };

    /// <summary>
    /// Filled by Init; each entry is the enum name for its index, and Update reuses the same index
    /// to pick the control.
    /// </summary>
    private string[] _controlTypeNames = new string[_CONTROL_TYPE_COUNT];
    public InControlInputMethod()
    {
        
    }

    void Start()
    {
        Init();
    }

    public void Init()
    {
        // Once names are cached, repeated Init calls return at once.
        if (_initialized)
        {
            return;
        }

        GameObject inControlManager = GameObject.Find("InControl");
        // Without the InControl object the flag stays false, so Update retries Init on each frame
        // and logs this error each time.
        if (inControlManager == null)
        {
            Debug.LogError("No InControl Manager found, create one using GameObject > Create Other > InControl > Manager!");
            return;
        }

        for (int i = 0; i < _controlTypeNames.Length; i++)
        {
            if (i < _AXIS_CONTROL_START)
            {
                _controlTypeNames[i] = ((InputControlType)i).ToString();
            }
            else
            {
                _controlTypeNames[i] = ((AxisInputControlType)i).ToString();
            }
        }

        _initialized = true;
    }

    void _CheckInit()
    {
        if (!_initialized)
        {
            Init();
        }
    }

    void Update()
    {
        _CheckInit();
        // Skips the frame while Init still can't find the InControl object.
        if (!_initialized)
        {
            return;
        }

        InputDevice currentController = null;
        string controllerName = string.Empty;
        InputControl control = null;

        // The slot count is read from ControllerManager on each pass, and empty slots hold null
        // and are skipped.
        for (int controllerIndex = 0; controllerIndex < MonoBehaviourSingleton<ControllerManager>.instance.inputDevices.Length; controllerIndex++)
        {
            currentController = MonoBehaviourSingleton<ControllerManager>.instance.inputDevices[controllerIndex];

            if (currentController != null)
            {
                controllerName = _controllerNames[controllerIndex];

                // Every index is visited for each device, so a button change is reported with its
                // InputControlType name and a stick axis with its AxisInputControlType name.
                for (int controlIndex = 0; controlIndex < _controlTypeNames.Length; controlIndex++)
                {
                    if (controlIndex < _AXIS_CONTROL_START)
                    {
                        control = currentController.GetControl((InputControlType)controlIndex);
                    }
                    else
                    {
                        // Axis indices have no GetControl lookup here, so each handled axis is
                        // read from its named property on the device.
                        switch (controlIndex)
                        {
                            case (int)AxisInputControlType.LeftStickX:
                                control = currentController.LeftStickX;
                                break;
                            case (int)AxisInputControlType.LeftStickY:
                                control = currentController.LeftStickY;
                                break;
                            case (int)AxisInputControlType.RightStickX:
                                control = currentController.RightStickX;
                                break;
                            case (int)AxisInputControlType.RightStickY:
                                control = currentController.RightStickY;
                                break;
                            case (int)AxisInputControlType.DPadX:
                                control = currentController.DPadX;
                                break;
                            case (int)AxisInputControlType.DPadY:
                                control = currentController.DPadY;
                                break;
                        }
                    }

                    // Only controls whose HasChanged is set are forwarded, so a held button with a
                    // steady value sends nothing.
                    if (control != null && control.HasChanged)
                    {
                        _OnInput(_controlTypeNames[controlIndex], controllerName, control.Value);
                    }
                }
            }
        }
    }
}
