/*
 * Runs the player-select menu state. When the state loads it builds a fresh PlayerSelectComponent,
 * subscribes to its events, and either restores the last slot setup or resets controllers and
 * slots. When a player continues, it copies the chosen wizards, brick packs and inputs into
 * `_gameSetup` and leaves for GAME_MODE_SELECT. Sign-in, join, device and store-return events
 * reset the slots. Disable removes every subscription and cleans up the component, so `Enable`
 * followed by `_OnStateLoaded` must run before the component is used again.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSelectStateController : AbstractMenuStateController {
  
  private PlayerSelectComponent _playerSelect;
  /// <summary>
  /// Controller id per seat from the last confirmed continue, or null when there is nothing to
  /// restore.
  /// </summary>
  private Dictionary<int, string> _lastControllerSetup = null;
  /// <summary>
  /// `ControllerManager.lastUpdateTime` captured at that continue; if it still matches on reload,
  /// the controllers have not changed since.
  /// </summary>
  private float _lastControllerSetupTime;
  /// <summary>
  /// Set in `Enable` and read by `_OnStateLoaded` to tell whether the player came back from mode
  /// selection.
  /// </summary>
  private string _prevStateName;

  public PlayerSelectStateController(string prevStateIn) : base(prevStateIn) {
    _sceneName = "PlayerSelect";
    _playerSelect = new PlayerSelectComponent();
  }
    
  protected override void _OnStateLoaded() {
    base._OnStateLoaded();

    GameModeModel gameMode = _gameSetup.gameMode;
    if (gameMode != null && gameMode.menuBackgroundFactory != null) {
      _backgroundController.SetBackgroundsFactory(gameMode.menuBackgroundFactory);
    }

    // A new component is built on every load because `Disable` cleans up and nulls the previous
    // one.
    _playerSelect = new PlayerSelectComponent();
    _playerSelect.Init(_gameSetup.selectedWizardIds, _gameSetup.selectedBrickPacks);
    _playerSelect.back += _HandleBack;
    _playerSelect.continueGame += _HandleContinueGame;
    _playerSelect.playersChanged += _HandlePlayersChanged;

    // The saved seats are restored only when all three hold: the player came back from
    // GAME_MODE_SELECT, a setup was saved, and the controller manager has not updated since the
    // save. In any other case the saved setup is dropped and both the controllers and the slots
    // start over.
    if (_prevStateName == "GAME_MODE_SELECT" && _lastControllerSetup != null && MonoBehaviourSingleton<ControllerManager>.instance.lastUpdateTime == _lastControllerSetupTime) {
      _playerSelect.SetupSlotStates(_lastControllerSetup);
    } else { 
      _lastControllerSetup = null;
      MonoBehaviourSingleton<ControllerManager>.instance.Reset();
      _playerSelect.Reset();
    }

    Singleton<DLCManager>.instance.returnFromStore += _HandleReturnFromStore;
    // Removing the handlers before adding them keeps one subscription per handler even if this
    // method runs more than once without a `Disable` between.
    MonoBehaviourSingleton<UserManager>.instance.userRemoved -= _HandleUserJoinedOrLeft;
    MonoBehaviourSingleton<UserManager>.instance.userAdded -= _HandleUserJoinedOrLeft;
    MonoBehaviourSingleton<UserManager>.instance.returnToOS -= _HandleReturnedToOS;
    MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdated -= _HandleDevicesUpdated;

    MonoBehaviourSingleton<UserManager>.instance.userRemoved += _HandleUserJoinedOrLeft;
    MonoBehaviourSingleton<UserManager>.instance.userAdded += _HandleUserJoinedOrLeft;
    MonoBehaviourSingleton<UserManager>.instance.returnToOS += _HandleReturnedToOS;
    MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdated += _HandleDevicesUpdated;

    _UpdateStartMessage();
  }
    
  public override void Enable(string prevStateName, object data = null) {
    // Stored before the base call so it is already set when the restore check in `_OnStateLoaded`
    // reads it.
    _prevStateName = prevStateName;
    
    base.Enable(prevStateName, data);

	  // The first confirmed input, if there is one, becomes the controller that drives this menu.
	  if (_gameSetup.inputs != null && _gameSetup.inputs.Length > 0) {
		  _controller = _gameSetup.inputs[0];
	  }
  }

  public override void Disable(string nextStateName) {
    base.Disable(nextStateName);

    // The `exists` guards let this run during teardown, when the singletons may already be gone.
    if (MonoBehaviourSingleton<UserManager>.exists) {
      MonoBehaviourSingleton<UserManager>.instance.userRemoved -= _HandleUserJoinedOrLeft;
      MonoBehaviourSingleton<UserManager>.instance.userAdded -= _HandleUserJoinedOrLeft;
      MonoBehaviourSingleton<UserManager>.instance.returnToOS -= _HandleReturnedToOS;
    }

    if (MonoBehaviourSingleton<ControllerManager>.exists) {
      MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdated -= _HandleDevicesUpdated;
    }

    if (Singleton<DLCManager>.exists) {
      Singleton<DLCManager>.instance.returnFromStore -= _HandleReturnFromStore;
    }

    if (_playerSelect != null) {
      _playerSelect.back -= _HandleBack;
      _playerSelect.continueGame -= _HandleContinueGame;
      _playerSelect.playersChanged -= _HandlePlayersChanged;    
      _playerSelect.Cleanup();
      _playerSelect = null;
    }
  }

  private void _UpdateStartMessage() {
    // The continue item is shown only while the component reports that enough players are ready.
    _navigationMenu.GetItem(_CONTINUE).SetActive(_playerSelect.canStartGame);
  }


  private void _Reset() {
    if (_playerSelect != null) {
      _playerSelect.Reset();
    }
  }

  protected override void _CreateNavigationMenu() {
    base._CreateNavigationMenu();

    _navigationMenu.AddMenuItem(
      new NavigationMenuItemStruct(
        "NAVIGATION_MENU_ITEM_YELLOW_RIGHT",
        "NAVIGATION_MORE_WIZARDS",
        "OPEN_STORE"
      ),
      "LEFT"
    );
  }

  private void _HandlePlayersChanged() {
    _UpdateStartMessage();
  }

  private void _HandleBack() {
    _gameSetup.gameMode = null;
    _GoToPreviousState();
  }

  private void _HandleContinueGame(Dictionary<int, string> controllerIds, Dictionary<int, int> wizardIdBySlots, Dictionary<int, string> brickPackIdBySlots ) {
    // The debug flag lets a game start without the minimum number of players.
    if (_playerSelect.canStartGame || Settings.debug.noMinPlayers) {
      _playerSelect.Disable();

      // lock controllers
      for (int i = 0; i < 4; i++) {
        if (controllerIds.ContainsKey(i) && controllerIds[i] != "KEYBOARD") {
          MonoBehaviourSingleton<ControllerManager>.instance.LockControllerSlot(i);
        }
      }

      // Read after locking, so a later return restores only if nothing has changed the controllers
      // since this point.
      _lastControllerSetupTime = MonoBehaviourSingleton<ControllerManager>.instance.lastUpdateTime;

      // Empty seats are skipped, so the list is packed in seat order. For example, wizards {0:3,
      // 2:7} become [3, 7], and list positions are no longer seat numbers.
      List<int> wizardIds = new List<int>();
      for (int i = 0; i < 4; i++) {
        if (wizardIdBySlots.ContainsKey(i)) {          
          wizardIds.Add(wizardIdBySlots[i]);
        }
      }

      List<string> brickPackIds = new List<string>();
      for (int i = 0; i < 4; i++) {
        if (brickPackIdBySlots.ContainsKey(i)) {          
          brickPackIds.Add(brickPackIdBySlots[i]);
        }
      }

      ChosenWizardModels.Reset();

      // `ChosenWizardModels` entries are filled by packed position, not by seat.
      for (int i=0; i<wizardIds.Count; i++) {
        int wizardId = wizardIds[i];
        ChosenWizardModels.chosenWizardModels[i].value = wizardId;
      }

      _gameSetup.wizardIds = wizardIds.ToArray();
      _gameSetup.brickPacks = brickPackIds.ToArray();
      // The per-seat dictionaries are kept so that `Init` can show the same choices on the next
      // visit.
      _gameSetup.selectedWizardIds = wizardIdBySlots;
      _gameSetup.selectedBrickPacks = brickPackIdBySlots;
      // Inputs follow seat order, walked as for the wizard ids.
      List<string> inputs = new List<string>();
      for (int i = 0; i < 4; i++) {
        if (controllerIds.ContainsKey(i)) {
          inputs.Add(controllerIds[i]);
        }
      }
      _gameSetup.inputs = inputs.ToArray();

      // Saved together with the timestamp above for the restore check in `_OnStateLoaded`.
      _lastControllerSetup = controllerIds;

      _LeaveState("GAME_MODE_SELECT", new GameModeSelectStateData(Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").localModeSelect, true, _gameSetup));
      MonoBehaviourSingleton<AudioManager>.instance.PlaySfx("SFX_GAME_START");
    }
  }

  protected override void _HandleUserSignedInOrOut(IUser user)
  {
    OnScreenLog.Add("_HandleUserSignedInOrOut()");
    _Reset();
  }

  private void _HandleUserJoinedOrLeft(IUser user) {
    OnScreenLog.Add("_HandleUserJoinedOrLeft()");
    _Reset();
  }

  private void _HandleDevicesUpdated(bool devicesDisconnected) {
    OnScreenLog.Add("_HandleDevicesUpdated()");
    _Reset();
  }


  private void _HandleReturnFromStore() {
    OnScreenLog.Add("_HandleReturnFromStores()");
    _Reset();
  }

  /// <summary>
  /// `_Reset` only runs while the user manager still exists.
  /// </summary>
  private void _HandleReturnedToOS() {
    OnScreenLog.Add("_HandleReturnedToOS()");
    if (MonoBehaviourSingleton<UserManager>.exists) {
      _Reset();
    }
  }


  protected override void _HandleAction(string actionId, float value) {
    // The player-select component sees each action first; if it consumes it, no menu-level
    // handling happens.
    if (_playerSelect.HandleInput(actionId, value)) {
      return;
    }

    if (actionId == "CONTINUENAVIGATION_MENU_INPUT" && value > 0) {
      _playerSelect.Continue();

    } 

    // Back and store actions arrive with a controller id appended, so each known id is checked in
    // turn.
    foreach(string controllerID in ControllerId.ALL) {
      if (actionId == _BACK + controllerID && value > 0) {
        new LocalAudioEffect("SFX_MENU_CANCEL").Start();
        _GoToPreviousState();
      }

      if (actionId == "OPEN_STORE" + controllerID && value > 0) {
        Singleton<DLCManager>.instance.OpenStore();
      } 
    }
  }
}
