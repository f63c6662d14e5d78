/*
 * Draws an on-screen list of the controller slots held by the ControllerManager singleton, one
 * colored line per slot, under a header giving InControl's total device count. Start keeps the
 * object across scene loads. OnGUI rebuilds the text on every GUI pass through _LogDevices, which
 * returns an empty string while no ControllerManager exists.
 */
using UnityEngine;
using InControl;

public class ControllerDebugger : MonoBehaviour
{
    public ControllerDebugger()
    {
    }

    public void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void OnGUI()
    {
        // GetStyle hands back the skin's own Label style object, so these settings also reach
        // other labels drawn with that skin.
        GUIStyle style = GUI.skin.GetStyle("Label");
        style.fontSize = 18;
        style.alignment = TextAnchor.UpperRight;
        style.wordWrap = false;
        style.normal.textColor = Color.magenta;
        GUI.Label(new Rect(0, 20, Screen.width, 200), _LogDevices(), style);
    }

    private string _LogDevices()
    {
        string output = string.Empty;

        if (MonoBehaviourSingleton<ControllerManager>.exists)
        {
            InputDevice[] devices = MonoBehaviourSingleton<ControllerManager>.instance.inputDevices;

            for (int i = 0; i < devices.Length; i++)
            {
                InputDevice device = devices[i];

                string nameString = string.Empty;

                if (device == null)
                {
                    nameString = " ___ ";
                }
                else
                {
                    // A slot line reads like " Name - Meta [id] ", while an empty slot shows " ___
                    // ".
                    nameString = " " + device.Name + " - " + device.Meta + " [" + device.id + "] ";
                }

                // A detached device gets the innermost red tag, which stays inside the orange or
                // green wrapper added next.
                if (device != null && !device.IsAttached)
                {
                    nameString = "<color=red>" + nameString + "</color>";
                }

                if (MonoBehaviourSingleton<ControllerManager>.instance.IsSlotLocked(i))
                {
                    nameString = "<color=orange>" + nameString + "</color>";
                }
                else
                {
                    nameString = "<color=green>" + nameString + "</color>";
                }

                output += nameString + "\n";
            }

            // The header count comes from InControl's device list rather than the slot array, so
            // "(3) total" can sit above a different number of slot lines.
            output = "(" + InControl.InputManager.Devices.Count + ") total, current setup:\n" + output;
        }

        return output;
    }
}
