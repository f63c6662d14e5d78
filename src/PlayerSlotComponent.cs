/*
 * Holds one player seat bound to one controller index and runs it as a small state machine: signed
 * in, joined, character chosen, brick pack chosen. CONTINUE or DOWN moves a step forward and BACK
 * or UP moves a step back. `HandleAction` returns whether it used the input, so the owner can act
 * on anything the seat ignores. Each step raises an event (joined, left, deselected, continue,
 * back). `UpdateUser` rebinds the seat to the user behind its controller, and `_UpdateView` shows
 * panels and labels to match the flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class PlayerSlotComponent : AbstractPlayerSlotComponent, ICleanup {

  public event Action<PlayerSlotComponent> continueGame;
  public event Action<PlayerSlotComponent> back;
  public event Action playerDeselected;
  public event Action playerJoined;
  public event Action playerLeft;

  /// <summary>
  /// When false, `HandleAction` ignores all input and returns false.
  /// </summary>
  public bool enabled = true;

  public bool hasCharacterSelected {
    get;
    private set;
  }

  public bool hasBrickPackSelected {
    get;
    private set;
  }

  public bool joined {
    get;
    private set;
  }

  public bool signedIn {
    get;
    private set;
  }


  // CONSTANTS

  private const float _TIME_BETWEEN_POKES = 0.25f;

  private const int _HORIZONTAL_SPACING = 500;


  // COMPONENTS

  private GameObject _joinGraphic;
  private GameObject _signInLabel;
  private GameObject _playerNameLabelObject;


  // ATTRIBUTES

  private IUser _user;
  private TextMeshProUGUI _playerNameLabel;

  private InputActionLayer _inputLayer;

  private float _lastPokeTime;
  /// <summary>
  /// Index of the controller slot; compared with the keyboard slot and used to look up the input
  /// device.
  /// </summary>
  private int _controller;
  private TextMeshProUGUI _joinLabel;

  public PlayerSlotComponent(int controller) : base(_HORIZONTAL_SPACING) {
    _controller = controller;

    hasCharacterSelected = false;
    hasBrickPackSelected = false;
    signedIn = false;
    joined = false;
  }


  // INIT

  protected override void _Init(GameObject skin) {
    // These child lookups assume the skin contains the named objects.
    _joinGraphic = WBTools.FindChildByName(skin, "JoinLabel");
    _signInLabel = WBTools.FindChildByName(skin, "SignInLabel");

    // Uses the first text component found under the join graphic as the join prompt.
    _joinLabel = (WBTools.GetComponentsRecursively<TextMeshProUGUI>(_joinGraphic))[0];

    _playerNameLabelObject = WBTools.FindChildByName(skin, "NameLabel");
    _playerNameLabelObject.SetActive(false);

    UpdateUser();

    _inputLayer = Singleton<InputActionManager>.instance.inputLayer;

    // Removed again in `_Cleanup`.
    MonoBehaviourSingleton<UserManager>.instance.userRemoved += _HandleUserRemoved;
  }


  // CLEANUP

  protected override void _Cleanup() {
    if (_user != null) {
      _user.change -= _HandleUserChanged;
    }

    if (MonoBehaviourSingleton<UserManager>.exists) {
      MonoBehaviourSingleton<UserManager>.instance.userRemoved -= _HandleUserRemoved;
    }
  }


  
  /// <summary>
  /// The old user's change handler is detached first so a rebind never leaves two subscriptions.
  /// </summary>
  public void UpdateUser() {
    if (_user != null) {
      _user.change -= _HandleUserChanged;
    }
    
    _user = MonoBehaviourSingleton<UserManager>.instance.GetUserByControllerId(controllerID);
    bool controllerConnected = MonoBehaviourSingleton<UserManager>.instance.IsControllerConnected(controllerID);

    // The seat counts as signed in only if a user exists for the controller and the controller is
    // connected; the change handler is attached only then.
    if (_user != null && controllerConnected) {
      _user.change += _HandleUserChanged;        
      signedIn = true;
    } else {
      signedIn = false;
    }

    _UpdateView();
  }

  /// <summary>
  /// Jumps straight to joined, raises the join event and selects the current character for this
  /// controller. Used to restore a seat without replaying input.
  /// </summary>
  public void SetReady() {
    signedIn = true;
    joined = true;

    _OnPlayerJoined();

    _characterScrollPanel.SelectCurrent(controllerID);

    _UpdateView();
  }

  /// <summary>
  /// Clears all four flags. If a character or brick pack index is set (not -1), the change handler
  /// is rerun for it so the display returns to the unselected state.
  /// </summary>
  public void ResetSlot() {
    hasCharacterSelected = false;
    hasBrickPackSelected = false;
    joined = false;
    signedIn = false;

    if (_availableCharacters != null && _selectedCharacterIndex != -1) {
      _HandleCharacterChanged(_availableCharacters[_selectedCharacterIndex], _selectedCharacterIndex);
    }

    if (_availableBrickPacks != null && _selectedBrickPackIndex != -1) {
      _HandleBrickPackChanged(_availableBrickPacks[_selectedBrickPackIndex], _selectedBrickPackIndex);
    }
  }

  public bool HandleAction(string actionId, float value) {
    if (!enabled) {
      return false;
    }

    // Forward step. Only the first unmet stage advances per press: join, then character, then
    // brick pack. Once all three are set, only CONTINUE (not DOWN) requests the game start.
    if (actionId == "CONTINUE" + controllerID || actionId == "DOWN" + controllerID) {
      if (value > 0) {
        if (signedIn) {

          if (!joined) {
            joined = true;

            // `UpdateUser` also redraws through `_UpdateView`, so the view shows the new flags.
            UpdateUser();

            _currentPlayerWaitingAnimator.Play(MOVE_OUT);
            AbstractBricksStateController.PlayMenuSelectSound();

            _OnPlayerJoined();

            return true;

          } else if (!hasCharacterSelected) {
            _DoSelectCharacter();

            return true;

          } else if (!hasBrickPackSelected) {
            hasBrickPackSelected = true;

            // The choice is captured from the scroll panel at the moment it is confirmed.
            _selectedBrickPack = (BrickPackModel)_brickPackScrollPanel.selectedValue;
           
            _PlayBrickSelectAudio();

            UpdateUser();

            return true;

          } else if (actionId == "CONTINUE" + controllerID) {
            _OnContinueGame();

            // The owner may disable this slot while handling continue; if so, the poke is skipped.
            if (enabled) {
              _PokeUser();
            }

            return true;
          }
        }
      }

    } else if (actionId == "BACK" + controllerID || actionId == "UP" + controllerID) {
      if (value > 0) {
        if (hasBrickPackSelected) {
          hasBrickPackSelected = false;
          _UpdateView();

          return true;

        } else if (hasCharacterSelected) {
          hasCharacterSelected = false;
          _UpdateView();
          _currentPlayerReadyAnimator.Play(MOVE_OUT);

          _OnPlayerDeselected();

          return true;

        } else if (joined) {
          joined = false;
          _UpdateView();

          _OnPlayerLeft();

          return true;

        } else if (actionId == "BACK" + controllerID) {
          ResetSlot();

          _OnBack();

          return true;
        }
      }
    }

    return false;
  }

  /// <summary>
  /// Used both by the forward step and by mouse-over of the brick pack panel.
  /// </summary>
  private void _DoSelectCharacter() {
    hasCharacterSelected = true;

    _selectedCharacter = (CharacterModel)_characterScrollPanel.selectedValue;

    UpdateUser();

    _PlaySelectAudio(_user);
    _currentPlayerReadyAnimator.Play(MOVE_IN);

    _OnCharacterSelected();
  }


  /// <summary>
  /// Throttled by `_TIME_BETWEEN_POKES`. For example, with presses at 1.0 and 1.1 s the second is
  /// ignored, and a press at 1.3 s pokes again.
  /// </summary>
  private void _PokeUser() {
    if (_selectedCharacterItem != null) {
      if (Time.time > (_lastPokeTime + _TIME_BETWEEN_POKES)) {
        _selectedCharacterItem.Poke();
        _PlaySelectAudio(_user);

        _lastPokeTime = Time.time;
      }
    }
  }


  // UI METHODS

  protected override void _UpdateView() {
    // Does nothing until `_Init` has found the skin objects.
    if (_initialised) {
      _signInLabel.SetActive(!signedIn);

      _joinGraphic.SetActive(signedIn && !joined);
      _characterPanel.SetActive(joined);
      _brickPackPanel.SetActive(joined);

      _characterScrollPanel.visible = joined;
      _brickPackScrollPanel.visible = joined;

      // Only the panel for the current stage accepts scrolling: characters until one is chosen,
      // then brick packs until one is chosen.
      _characterScrollPanel.enabled = (joined && !hasCharacterSelected);
      _brickPackScrollPanel.enabled = (joined && hasCharacterSelected && !hasBrickPackSelected);

      if (_characterScrollPanel != null) { _characterScrollPanel.controllerIds = new List<string> { controllerID }; }
      if (_brickPackScrollPanel != null) { _brickPackScrollPanel.controllerIds = new List<string> { controllerID }; }

      if (_selectedCharacterItem != null) {
        _selectedCharacterItem.SetReady(hasCharacterSelected);
      }

      if (_selectedBrickPackItem != null) {
        _selectedBrickPackItem.SetReady(hasBrickPackSelected);
      }

      // The keyboard slot always uses input profile 0 for the join prompt. A slot with no device
      // shows a connect message. Otherwise the profile for the device name is used, falling back
      // to profile 0.
      if (_controller == MonoBehaviourSingleton<ControllerManager>.instance.GetKeyboardSlot()) {
        InputViewProfile inputView = Singleton<InputViewManager>.instance.GetInputViewProfile(0);
        _joinLabel.text = Singleton<LanguageManager>.instance.GetById("PLAYER_SLOT_JOIN", inputView.GetTextReplacements());

      } else if (MonoBehaviourSingleton<ControllerManager>.instance.inputDevices[_controller] == null) {
        _joinLabel.text = LanguageManager.Gets("PLAYER_SELECT_CONNECT_CONTROLLER");

      } else {
        InControl.InputDevice device = MonoBehaviourSingleton<ControllerManager>.instance.inputDevices[_controller];

        InputViewProfile inputView = null;
        if (device != null) {
          inputView = Singleton<InputViewManager>.instance.GetInputViewProfile(device.Name, true);
        }
        if (inputView == null) {
          inputView = Singleton<InputViewManager>.instance.GetInputViewProfile(0);
        }
        _joinLabel.text = Singleton<LanguageManager>.instance.GetById("PLAYER_SLOT_JOIN", inputView.GetTextReplacements());
      }
    }
  }

  private void _OnContinueGame() {
    if (continueGame != null) {
      continueGame(this);
    }
  }

  private void _OnBack() {
    if (back != null) {
      back(this);
    }
  }

  private void _OnPlayerDeselected() {
    if (playerDeselected != null) {
      playerDeselected();
    }
  }

  private void _OnPlayerJoined() {
    if (playerJoined != null) {
      playerJoined();
    }
  }

  private void _OnPlayerLeft() {
    if (playerLeft != null) {
      playerLeft();
    }
  }

  private void _HandleUserChanged(IUser user) {
    _UpdateView();
  }

  /// <summary>
  /// Reacts only when the removed user is the one bound to this seat, compared by reference.
  /// </summary>
  private void _HandleUserRemoved(IUser user) {
    if (_user != null) {
      if (_user == user) {
        signedIn = false;
        joined = false;
        hasCharacterSelected = false;

        _user = null;
        _UpdateView();
      }
    }
  }

  protected override void _HandleCharacterSelected(SelectModel obj, int index, string controllerId) {

  }

  protected override void _HandleCharacterChanged(SelectModel obj, int index) {
    base._HandleCharacterChanged(obj, index);
  }

  /// <summary>
  /// Hovering over characters reopens character choice, so both selections are cleared.
  /// </summary>
  protected override void _HandleCharacterMouseOver() {
    base._HandleCharacterMouseOver();

    this.hasCharacterSelected = false;
    this.hasBrickPackSelected = false;
    _UpdateView();
  }

  /// <summary>
  /// Hovering over brick packs confirms the current character and reopens brick pack choice.
  /// </summary>
  protected override void _HandleBrickPackMouseOver() {
    base._HandleBrickPackMouseOver();

    this.hasBrickPackSelected = false; 
    _DoSelectCharacter();
  }

  protected override void _SetControllerId(string value) {
    // Only a real change of id rebinds the character panel and clears the joined and character
    // state.
    if (_controllerId != value) {
      base._SetControllerId(value);

      if (_characterScrollPanel != null) { _characterScrollPanel.controllerIds = new List<string> { value }; }

      this.hasCharacterSelected = false;
      this.joined = false;
    }
  }
  protected override String _GetControllerId() {
    // The keyboard slot always reports "KEYBOARD", whatever id was stored.
    if (_controller == MonoBehaviourSingleton<ControllerManager>.instance.GetKeyboardSlot()) {
      return "KEYBOARD";
    } 
    return _controllerId;
  }
}
