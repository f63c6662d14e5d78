/*
 * Maps keyboard keys to the same action names the controller mapping uses, through the given
 * InputManager for one input method. Execute starts from a fixed list of key-to-action pairs and
 * appends the player's saved bindings from the PlayerStats save model keyed "PS". It passes every
 * pair to MapInput in that order, then reports success.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapKeyboardInputCommand : AbstractCommand {
        private InputManager _inputManager;
        private AbstractInputMethod _inputMethod;
        private string _controllerId;

        public MapKeyboardInputCommand(InputManager inputManager, AbstractInputMethod inputMethod, string controllerId = "", System.Action<object> resultCallbackIn = null, System.Action<object> errorCallbackIn = null) : base(resultCallbackIn, errorCallbackIn) {
            _inputManager = inputManager;
            _inputMethod = inputMethod;
            _controllerId = controllerId;
        }

        public override void Execute() {
            // Return, Space and Escape each feed several actions. Arrow keys and WASD both feed
            // the four directions.
            List<InputMapping> mappings = new List<InputMapping>() {
            _MapKeyCodeToAction(KeyCode.Return, "CONTINUE"),
                _MapKeyCodeToAction(KeyCode.Space, "CONTINUE"),
                _MapKeyCodeToAction(KeyCode.Return, "RETRY"),
                _MapKeyCodeToAction(KeyCode.Space, "RETRY"),
                _MapKeyCodeToAction(KeyCode.Escape, "BACK"),
                _MapKeyCodeToAction(KeyCode.UpArrow, "UP"),_MapKeyCodeToAction(KeyCode.DownArrow, "DOWN"),_MapKeyCodeToAction(KeyCode.LeftArrow, "LEFT"),
                _MapKeyCodeToAction(KeyCode.RightArrow, "RIGHT"),_MapKeyCodeToAction(KeyCode.W, "UP"),_MapKeyCodeToAction(KeyCode.S, "DOWN"),_MapKeyCodeToAction(KeyCode.A, "LEFT"),
                _MapKeyCodeToAction(KeyCode.D, "RIGHT"), _MapKeyCodeToAction(KeyCode.Return, "START_GAME"),
                _MapKeyCodeToAction(KeyCode.Space, "START_GAME"),
                _MapKeyCodeToAction(KeyCode.P, "START_AUTO_BUILD"),
                _MapKeyCodeToAction(KeyCode.Escape, "PAUSE"),
                _MapKeyCodeToAction(KeyCode.Tab, "PLAYER_OVERVIEW"),
                _MapKeyCodeToAction(KeyCode.Tab, "OPEN_STORE"),
                _MapKeyCodeToAction(KeyCode.K, "INVITE"),
                _MapKeyCodeToAction(KeyCode.Space, "ANY_BUTTON"),
                _MapKeyCodeToAction(KeyCode.Escape, "ANY_BUTTON"),
                _MapKeyCodeToAction(KeyCode.Return, "ANY_BUTTON"),
            };

            // Saved bindings are read fresh on each Execute, so changes to keyMapping take effect
            // the next time this command runs.
            PlayerStats playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");

            // Saved pairs are appended after the fixed ones and reach MapInput last. An empty
            // keyMapping leaves only the fixed pairs.
            foreach (KeybindingItemSelectModel keybindingModel in playerStats.keyMapping) {
                mappings.Add(_MapKeyCodeToAction(keybindingModel.inputId, keybindingModel.id));
            }

            // Every pair, fixed or saved, goes to MapInput in list order.
            foreach (InputMapping mapping in mappings) {
                _inputManager.MapInput(_inputMethod, mapping.inputId, mapping.actionId);
            }

            _CommandDone(SUCCESS, null);
        }

        /// <summary>
        /// Only the action name gets the controller id, and the input stays the bare KeyCode name.
        /// With id "1", Space and CONTINUE become "Space" and "CONTINUE1".
        /// </summary>
        private InputMapping _MapKeyCodeToAction(KeyCode keyCode, string actionName) {
            return new InputMapping(keyCode.ToString(), actionName + _controllerId);
        }
    }
