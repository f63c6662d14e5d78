/*
 * Coordinates four local player slots, one per controller from CONTROLLER_1 to CONTROLLER_4, each
 * tied to a scene object named PlayerSlot1 to PlayerSlot4. Init creates the slots with any
 * previous wizard and brick pack choices, wires their events, and listens for controller and
 * device changes; Cleanup undoes all of this. Join, leave, select and deselect events adjust two
 * counters and raise playersChanged, and canStartGame reads the joined count. Continuing collects
 * the controller, wizard and brick pack of every joined slot, keyed by slot index, and raises
 * continueGame. Input is offered to the slots in order until one of them handles it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using InControl;

public class PlayerSelectComponent : ICleanup {
    public event Action<Dictionary<int, string>, Dictionary<int, int>, Dictionary<int, string>> continueGame;
    public event Action playersChanged;
    public event Action back;

    /// <summary>
    /// Changed only by the slot event handlers and reset to 0 by Reset.
    /// </summary>
    private int _numActivePlayers;
    private int _numJoinedPlayers;

    private string[] _controllersToWatch;
    private List<PlayerSlotComponent> _playerSlots;

    public PlayerSelectComponent() {
        _controllersToWatch = new string[] { "CONTROLLER_1", "CONTROLLER_2", "CONTROLLER_3", "CONTROLLER_4" };
    }

    public bool canStartGame {
        get { return _GetCanStartGame(); }
    }

    public void Init(Dictionary<int, int> selectedWizardIds, Dictionary<int, string> selectedBrickPackIds) {
        _playerSlots = new List<PlayerSlotComponent>();

        for (int i = 0; i < _controllersToWatch.Length; ++i) {
            GameObject skin = GameObject.Find("PlayerSlot" + (i + 1));

            // Defaults to the slot index, so slot 2 with no stored choice asks for wizard 2.
            int wizardID = i;
            if (selectedWizardIds != null) {
                wizardID = selectedWizardIds.ContainsKey(i) ? selectedWizardIds[i] : wizardID;
            }

            // Slots with no stored pack ask for "_DEFAULT_PACK".
            string brickPackId = "_DEFAULT_PACK";
            if (selectedBrickPackIds != null) {
                brickPackId = selectedBrickPackIds.ContainsKey(i) ? selectedBrickPackIds[i] : brickPackId;
            }

            PlayerSlotComponent slotComponent = new PlayerSlotComponent(i);
            slotComponent.Init(skin, _controllersToWatch[i], wizardID, brickPackId);
            slotComponent.back += _HandleBack;
            slotComponent.continueGame += _HandleContinueGame;
            slotComponent.characterSelected += _HandlePlayerSelected;
            slotComponent.playerDeselected += _HandlePlayerDeselected;
            slotComponent.playerJoined += _HandlePlayerJoined;
            slotComponent.playerLeft += _HandlePlayerLeft;
            _playerSlots.Add(slotComponent);
        }

        MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdated += _HandleControllersUpdated;
        InControl.InputManager.OnDeviceAttached += _HandleInputDeviceChange;
        InControl.InputManager.OnDeviceDetached += _HandleInputDeviceChange;
        
        // Runs once now so every slot picks up its user before any device event fires; the null
        // argument is ignored.
        _HandleInputDeviceChange(null);
    }

    public void Cleanup() {
        if (_playerSlots != null) {
            foreach (PlayerSlotComponent slotComponent in _playerSlots) {
                slotComponent.back -= _HandleBack;
                slotComponent.continueGame -= _HandleContinueGame;
                slotComponent.characterSelected -= _HandlePlayerSelected;
                slotComponent.playerDeselected -= _HandlePlayerDeselected;
                slotComponent.playerJoined -= this._HandlePlayerJoined;
                slotComponent.playerLeft -= this._HandlePlayerLeft;
                slotComponent.Cleanup();
            }
        }

        MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdated -= _HandleControllersUpdated;
        InControl.InputManager.OnDeviceAttached -= _HandleInputDeviceChange;
        InControl.InputManager.OnDeviceDetached -= _HandleInputDeviceChange;
    }

    /// <summary>
    /// If any slot listed in the previous setup now has a different controller, no slot is
    /// restored; otherwise every listed slot is set ready. For example, previous {0: CONTROLLER_1,
    /// 1: CONTROLLER_2} with slot 1 now on CONTROLLER_3 restores neither slot.
    /// </summary>
    public void SetupSlotStates(Dictionary<int, string> previousControllerSetup) {
        bool controllersChanged = false;

        for (int i = 0; i < this._playerSlots.Count; ++i) {
            PlayerSlotComponent playerSlot = _playerSlots[i];
            if (previousControllerSetup.ContainsKey(i) && playerSlot.controllerID != previousControllerSetup[i]) {
                controllersChanged = true;
            }
        }

        if (!controllersChanged) {
            for (int i = 0; i < this._playerSlots.Count; i++) {
                if (previousControllerSetup.ContainsKey(i)) {
                    PlayerSlotComponent playerSlot = _playerSlots[i];
                    playerSlot.SetReady();
                }
            }
        }
    }

    /// <summary>
    /// The counters are zeroed directly instead of through leave events, so they match the freshly
    /// reset slots.
    /// </summary>
    public void Reset() {
        _numActivePlayers = 0;
        _numJoinedPlayers = 0;

        foreach (PlayerSlotComponent playerSlot in _playerSlots) {
            playerSlot.ResetSlot();
            playerSlot.UpdateUser();
        }
    }

    public void Disable() {
        foreach (PlayerSlotComponent playerSlot in _playerSlots) {
            playerSlot.enabled = false;
        }
    }

    /// <summary>
    /// The handler ignores its slot argument, so null is passed.
    /// </summary>
    public void Continue() {
        _HandleContinueGame(null);
    }

    /// <summary>
    /// Stops at the first slot that handles the action, so later slots never see it.
    /// </summary>
    public bool HandleInput(string actionId, float value) {
        foreach (PlayerSlotComponent playerSlot in _playerSlots) {
            if (playerSlot.HandleAction(actionId, value)) {
                return true;
            }
        }

        return false;
    }

    private void _OnContinueGame(Dictionary<int, string> controllerIds, Dictionary<int, int> wizardIds, Dictionary<int, string> brickPackIds) {
        if (continueGame != null)
            continueGame(controllerIds, wizardIds, brickPackIds);
    }

    private void _OnPlayerChanged() {
        if (playersChanged != null)
            playersChanged();
    }

    private void _OnBack() {
        if (back != null)
            back();
    }

    /// <summary>
    /// Any device update resets every slot, whatever the flag says.
    /// </summary>
    private void _HandleControllersUpdated(bool devicesDisconnected) {
        foreach (PlayerSlotComponent slot in _playerSlots) {
            slot.ResetSlot();
        }
    }

    private void _HandleInputDeviceChange(InputDevice obj) {
        foreach (PlayerSlotComponent slot in _playerSlots) {
            slot.UpdateUser();
        }
    }

    /// <summary>
    /// Keys are slot indices, so they can have gaps: with only slots 0 and 2 joined, each
    /// dictionary has keys 0 and 2.
    /// </summary>
    private void _HandleContinueGame(PlayerSlotComponent obj) {
        Dictionary<int, string> controllerIDs = new Dictionary<int, string>();
        Dictionary<int, int> wizardIDs = new Dictionary<int, int>();
        Dictionary<int, string> brickPackIds = new Dictionary<int, string>();

        for (int i = 0; i < this._playerSlots.Count; i++) {
            PlayerSlotComponent playerSlot = _playerSlots[i];

            if (playerSlot.joined) {
                controllerIDs.Add(i, playerSlot.controllerID);
                wizardIDs.Add(i, playerSlot.GetCharacterModel().wizardId);
                brickPackIds.Add(i, playerSlot.GetBrickPackModel().brickPackId);
            }
        }

        _OnContinueGame(controllerIDs, wizardIDs, brickPackIds);
    }

    /// <summary>
    /// Back from any one slot resets all slots before the back event is raised.
    /// </summary>
    private void _HandleBack(PlayerSlotComponent obj) {
        foreach (PlayerSlotComponent playerSlot in _playerSlots) {
            playerSlot.ResetSlot();
        }

        _OnBack();
    }

    private void _HandlePlayerSelected() {
        _numActivePlayers++;
        _OnPlayerChanged();
    }

    private void _HandlePlayerDeselected() {
        _numActivePlayers--;
        _OnPlayerChanged();
    }

    private void _HandlePlayerJoined() {
        _numJoinedPlayers++;
        _OnPlayerChanged();
    }

    private void _HandlePlayerLeft() {
        _numJoinedPlayers--;
        _OnPlayerChanged();
    }

    /// <summary>
    /// Needs at least two joined players; with the debug noMinPlayers flag, one is enough. For
    /// example, one joined player gives false unless that flag is set.
    /// </summary>
    private bool _GetCanStartGame() {
        return _numJoinedPlayers >= 2 || (Settings.debug.noMinPlayers && (_numJoinedPlayers >= 1));
    }
}
