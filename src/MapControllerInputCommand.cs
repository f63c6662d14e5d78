/*
 * Maps gamepad controls to game and menu action names through the given InputManager for one input
 * method. Execute builds a list of control-to-action pairs and suffixes both names with the
 * controller id. It passes each pair to MapInput in list order, then reports success. One control
 * often feeds several actions, and several controls feed one action.
 */
using System.Collections.Generic;

public class MapControllerInputCommand : AbstractCommand {
        private InputManager _inputManager;
        private AbstractInputMethod _inputMethod;
        private string _controllerId;

        /// <summary>
        /// controllerId defaults to the empty string, which leaves every input and action name
        /// unsuffixed. The two callbacks go straight to the base command.
        /// </summary>
        public MapControllerInputCommand(InputManager inputManager, AbstractInputMethod inputMethod, string controllerId = "", System.Action<object> resultCallbackIn = null, System.Action<object> errorCallbackIn = null) : base(resultCallbackIn, errorCallbackIn) {
            _inputManager = inputManager;
            _inputMethod = inputMethod;
            _controllerId = controllerId;
        }

        public override void Execute() {
            // button1 and button2 hold Action1 and Action2 for the CONTINUE, RETRY and BACK
            // entries only. Reassigning them moves just those actions, while the entries that name
            // Action1 and Action2 directly stay where they are.
            InControl.InputControlType button1 = InControl.InputControlType.Action1;
            InControl.InputControlType button2 = InControl.InputControlType.Action2;

            // Entries are pairs, not a lookup. Action1 alone feeds ROTATE_RIGHT, CONTINUE, RETRY
            // and ANY_BUTTON. DPadUp feeds ROTATE_RIGHT and UP, and ROTATE_RIGHT comes from
            // DPadUp, RightTrigger and Action1. Stick and D-pad entries both feed UP, DOWN, LEFT
            // and RIGHT. Only the two axis entries use AxisInputControlType.
            List<InputMapping> mappings = new List<InputMapping>() {
            _MapInputToAction(AxisInputControlType.LeftStickX, "HORIZONTAL"),
            _MapInputToAction(AxisInputControlType.LeftStickY, "VERTICAL"),
            _MapInputToAction(InControl.InputControlType.DPadLeft, "MOVE_LEFT"),
                _MapInputToAction(InControl.InputControlType.DPadRight, "MOVE_RIGHT"),
                _MapInputToAction(InControl.InputControlType.DPadUp, "ROTATE_RIGHT"),
                _MapInputToAction(InControl.InputControlType.DPadDown, "DROP_DOWN"),
                _MapInputToAction(InControl.InputControlType.LeftTrigger, "ROTATE_LEFT"),
                _MapInputToAction(InControl.InputControlType.RightTrigger, "ROTATE_RIGHT"),
                _MapInputToAction(InControl.InputControlType.LeftBumper, "NUDGE_LEFT"),
                _MapInputToAction(InControl.InputControlType.RightBumper, "NUDGE_RIGHT"),
                _MapInputToAction(InControl.InputControlType.Action1, "ROTATE_RIGHT"),
                _MapInputToAction(InControl.InputControlType.Action3, "ACTIVATE_SPELL"),
                _MapInputToAction(InControl.InputControlType.Action2, "ACTIVATE_SPELL_DARK"),
                _MapInputToAction(button1, "CONTINUE"),
                _MapInputToAction(button1, "RETRY"),
                _MapInputToAction(button2, "BACK"),
                _MapInputToAction(InControl.InputControlType.DPadUp, "UP"),
                _MapInputToAction(InControl.InputControlType.DPadDown, "DOWN"),
                _MapInputToAction(InControl.InputControlType.DPadLeft, "LEFT"),
                _MapInputToAction(InControl.InputControlType.DPadRight, "RIGHT"),
                _MapInputToAction(InControl.InputControlType.LeftStickUp, "UP"),
                _MapInputToAction(InControl.InputControlType.LeftStickDown, "DOWN"),
                _MapInputToAction(InControl.InputControlType.LeftStickLeft, "LEFT"),
                _MapInputToAction(InControl.InputControlType.LeftStickRight, "RIGHT"),
                _MapInputToAction(InControl.InputControlType.Options, "START_GAME"),
                _MapInputToAction(InControl.InputControlType.Action3, "START_GAME"),
                _MapInputToAction(InControl.InputControlType.Action4, "START_AUTO_BUILD"),
                _MapInputToAction(InControl.InputControlType.Options, "PAUSE"),
                _MapInputToAction(InControl.InputControlType.Start, "PAUSE"),
                _MapInputToAction(InControl.InputControlType.Menu, "PAUSE"),
                _MapInputToAction(InControl.InputControlType.Action4, "PLAYER_OVERVIEW"),
                _MapInputToAction(InControl.InputControlType.Action4, "OPEN_STORE"),
                _MapInputToAction(InControl.InputControlType.LeftBumper, "PREVIOUS"),
                _MapInputToAction(InControl.InputControlType.RightBumper, "NEXT"),
                _MapInputToAction(InControl.InputControlType.Action4, "INVITE"),
                _MapInputToAction(InControl.InputControlType.Options, "ANY_BUTTON"),
                _MapInputToAction(InControl.InputControlType.Start, "ANY_BUTTON"),
                _MapInputToAction(InControl.InputControlType.TouchPadButton, "ANY_BUTTON"),
                _MapInputToAction(InControl.InputControlType.Action1, "ANY_BUTTON"),
                _MapInputToAction(InControl.InputControlType.Action2, "ANY_BUTTON"),
                _MapInputToAction(InControl.InputControlType.Action3, "ANY_BUTTON"),
                _MapInputToAction(InControl.InputControlType.Action4, "ANY_BUTTON"),
                _MapInputToAction(InControl.InputControlType.LeftTrigger, "ANY_BUTTON"),
                _MapInputToAction(InControl.InputControlType.RightTrigger, "ANY_BUTTON"),
                _MapInputToAction(InControl.InputControlType.LeftBumper, "ANY_BUTTON"),
                _MapInputToAction(InControl.InputControlType.RightBumper, "ANY_BUTTON"),
            };

            // Each pair reaches MapInput as its own call, in list order, so a control listed
            // several times is mapped several times.
            foreach (InputMapping mapping in mappings) {
                _inputManager.MapInput(_inputMethod, mapping.inputId, mapping.actionId);
            }

            // Success is reported only after every pair has been passed on.
            _CommandDone(SUCCESS, null);
        }

        /// <summary>
        /// For axes, with controllerId "2", LeftStickX and HORIZONTAL become input "LeftStickX2"
        /// and action "HORIZONTAL2".
        /// </summary>
        private InputMapping _MapInputToAction(AxisInputControlType inputControlType, string actionName) {
            return new InputMapping(inputControlType.ToString() + _controllerId, actionName + _controllerId);
        }

        /// <summary>
        /// The same suffixing applies to InControl types: with an empty id, DPadLeft stays
        /// "DPadLeft" and maps to "MOVE_LEFT".
        /// </summary>
        private InputMapping _MapInputToAction(InControl.InputControlType inputControlType, string actionName) {
            return new InputMapping(inputControlType.ToString() + _controllerId, actionName + _controllerId);
        }
    }
