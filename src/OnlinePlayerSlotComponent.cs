/*
 * Drives one online lobby slot's UI from a NetPlayer. The constructor finds the slot's child
 * objects, and assigning a player subscribes to its change events, each of which ends in
 * _UpdateView, which rebuilds the whole slot. With no player, the slot shows a searching message
 * that depends on the lock, the connection, the private flag and the invite mode. With a player,
 * it shows the name, level, avatar, character item and brick pack item, switched between waiting
 * and ready states. Input comes through HandleAction, and the owner must call Update each frame
 * and Cleanup when done.
 */
using System;
using Steamworks;
using UnityEngine;

public class OnlinePlayerSlotComponent : ICleanup, IUpdatable {
  /// <summary>
  /// Minimum seconds between pokes, so presses closer together than 0.25 s do nothing.
  /// </summary>
  private const float _TIME_BETWEEN_POKES = 0.25f;

  public event Action back;

  public NetPlayer player {
    get {
      return _player;
    }
    set {
      _SetPlayer(value);
    }
  }
  private NetPlayer _player;

  /// <summary>
  /// When false, CONTINUE cannot mark the player ready, but it can still poke a player who is
  /// already ready.
  /// </summary>
  public bool allowReady {
    private get;
    set;
  }

  /// <summary>
  /// Write-only, and setting it refreshes the view. While true, a filled slot shows as ready, an
  /// empty slot shows the closed-game message, and BACK is ignored.
  /// </summary>
  public bool locked {
    set {
      _SetLocked(value);
    }
  }

  private GameObject _nameLabelObject;
  private GameObject _readyLabelObject;
  private GameObject _searchingObject;
  private GameObject _playerWaitingObject;
  private GameObject _playerReadyObject;
  private GameObject _spinner;
  private GameObject _playerObject;
  private GameObject _playerContainer;
  private GameObject _characterPanel;

  private GameObject _brickPackPanel;
  private GameObject _brickPackContainer;
  private GameObject _brickPackObject;
  private GameObject _brickPackSelectedObject;

  private TMPro.TextMeshProUGUI _nameLabel;
  private TMPro.TextMeshProUGUI _levelLabel;
  private TMPro.TextMeshProUGUI _readyLabel;
  private TMPro.TextMeshProUGUI _searchingLabel;

  private Animator _wizardAnimator;

  private bool _connected;
  private bool _locked;
  private float _lastPokeTime;

  private GameSetupData _gameSetupData;
  private AvatarComponent _avatarComponent;

  public OnlinePlayerSlotComponent(GameObject playerSlotSkin, GameSetupData gameSetupData) {
    _searchingObject = playerSlotSkin.FindChildByName("Searching");
    _searchingLabel = _searchingObject.FindChildByName("Label").GetComponent<TMPro.TextMeshProUGUI>();
    _spinner = _searchingObject.FindChildByName("Spinner");
    _characterPanel = playerSlotSkin.FindChildByName("CharacterPanel");
    _playerContainer = _characterPanel.FindChildByName("ItemContainer");
    _brickPackPanel = playerSlotSkin.FindChildByName("BrickPackPanel");
    _brickPackContainer = _brickPackPanel.FindChildByName("ItemContainer");
    _readyLabelObject = playerSlotSkin.FindChildByName("ReadyLabel");
    _readyLabel = _readyLabelObject.FindChildByName("Label").GetComponent<TMPro.TextMeshProUGUI>();
    _nameLabelObject = playerSlotSkin.FindChildByName("NameLabel");
    _nameLabel = _nameLabelObject.FindChildByName("Label").GetComponent<TMPro.TextMeshProUGUI>();
    _levelLabel = _nameLabelObject.FindChildByName("Level").GetComponent<TMPro.TextMeshProUGUI>();

    // The avatar is built once here and reused for every player later assigned to this slot.
    _avatarComponent = AvatarComponentFactory.CreateAvatar(_nameLabelObject.FindChildByName("Avatar"));
    _nameLabelObject.SetActive(false);
    _readyLabelObject.SetActive(false);
    _brickPackPanel.SetActive(false);

    _gameSetupData = gameSetupData;

    // No player is assigned yet, so this first refresh shows the searching state.
    _UpdateView();
  }

  public void Cleanup() {
    if (_avatarComponent != null) {
      _avatarComponent.Cleanup();
    }
    // Only unsubscribes; _player stays assigned.
    _RemoveEventListeners();
  }

  public void SetConnected(bool connected) {
    _connected = connected;
    _UpdateView();
  }

  public void Update() {
    // The owner must call this every frame so the avatar component keeps updating.
    _avatarComponent.Update();
  }

  /// <summary>
  /// Action ids carry the player id as a suffix, so a player with id 2 answers only "CONTINUE2" and
  /// "BACK2". A value of zero or less is ignored.
  /// </summary>
  public void HandleAction(string actionId, float value) {
    if (_player != null) {
      if (actionId == "CONTINUE" + _player.id && value > 0) {
        // The first press marks the player ready, and later presses poke the wizard instead.
        if (allowReady && !_player.ready) {
          _player.ready = true;
        } else if (_player.ready) {
          _PokeUser();
        }
      } else if (actionId == "BACK" + _player.id && value > 0 && !_locked) {
        _OnBack();
      }
    }
  }

  private void _PokeUser() {
    // Example: after a poke at 10.0 s, a press at 10.2 s is dropped and one at 10.3 s plays. The
    // timestamp advances even when no animator exists.
    if (Time.time > _lastPokeTime + _TIME_BETWEEN_POKES) {
      if (_wizardAnimator != null) {
        string[] pokes = new string[] { "Poke01", "Poke02" };
        // With int arguments, Random.Range excludes the maximum, so the index is 0 or 1.
        _wizardAnimator.SetTrigger(pokes[UnityEngine.Random.Range(0, pokes.Length)]);
        _PlaySelectAudio();
      }
      _lastPokeTime = Time.time;
    }
  }

  private void _PlaySelectAudio() {
    // Reads _player.wizardId, so a player must be assigned before this is called.
    SpeechAudioStruct speechAudioStruct = Singleton<SpeechAudioManager>.instance.GetRandomSpeechAudio("CHEER", _player.wizardId);
    new LocalAudioEffect(speechAudioStruct.resource, speechAudioStruct.volume, 0, speechAudioStruct.pitch, false, false, true).Start();
  }

  private void _UpdateView() {
    // A wizardId of -1 skips this block. Otherwise the character item is destroyed and recreated
    // on every refresh, not only when the wizard changes.
    if (_player != null && _player.wizardId != -1) {
      if (_playerObject != null) {
        UnityEngine.Object.Destroy(_playerObject);
      }
      // The prefab name comes from the wizard id: id 3 loads "CHARACTER_SELECT_ITEM_3" under the
      // character panel's item container.
      _playerObject = Singleton<ResourceManager>.instance.InstantiateByName("CHARACTER_SELECT_ITEM_" + _player.wizardId, new Vector3(0, 0), _playerContainer);
      _playerWaitingObject = _playerObject.FindChildByName("PlayerWaiting");
      _playerReadyObject = _playerObject.FindChildByName("PlayerReady");
      _wizardAnimator = _playerReadyObject.FindChildByName("Wizard").GetComponent<Animator>();
      _characterPanel.SetActive(true);
    }

    // The brick pack item is rebuilt the same way, and an empty or null id hides the panel.
    if (_player != null && !string.IsNullOrEmpty(_player.brickPackId)) {
      if (_brickPackObject != null) {
        UnityEngine.Object.Destroy(_brickPackObject);
      }
      _brickPackObject = Singleton<ResourceManager>.instance.InstantiateByName("BRICK_PACK_SELECT_ITEM_" + _player.brickPackId, new Vector3(0, 0), _brickPackContainer);
      _brickPackSelectedObject = _brickPackObject.FindChildByName("Selected");
      _brickPackPanel.SetActive(true);
    } else {
      _brickPackPanel.SetActive(false);
    }

    if (_player != null) {
      _searchingObject.SetActive(false);
      // A locked slot is drawn as ready even if the player has not readied.
      if (_player.ready || _locked) {
        _readyLabel.text = LanguageManager.Gets("LOBBY_READY");
        if (_playerObject != null) {
          _playerReadyObject.SetActive(true);
          _playerWaitingObject.SetActive(false);
        }
        if (_brickPackSelectedObject != null) {
          _brickPackSelectedObject.SetActive(true);
        }
        // With no wizard chosen yet, no character object exists and _wizardAnimator is null.
        if (_wizardAnimator != null) {
          // MoveIn is replayed on every refresh while the slot is ready.
          _wizardAnimator.Play("MoveIn");
        }
      } else {
        _readyLabel.text = string.Empty;
        if (_playerObject != null) {
          _playerReadyObject.SetActive(false);
          _playerWaitingObject.SetActive(true);
        }
        if (_brickPackSelectedObject != null) {
          _brickPackSelectedObject.SetActive(false);
        }
      }
    } else {
      // For an empty slot the message is chosen in this order: locked, then connected, then invite
      // mode.
      _searchingObject.SetActive(true);
      _spinner.SetActive(true);
      _characterPanel.SetActive(false);

      if (_locked) {
        _searchingLabel.text = LanguageManager.Gets("LOBBY_GAME_CLOSED");
        _spinner.SetActive(false);
      } else if (_connected) {
        if (!_gameSetupData.privateGame) {
          _searchingLabel.text = LanguageManager.Gets("LOBBY_WAITING_FOR_PLAYERS");
        } else {
          _searchingLabel.text = LanguageManager.Gets("LOBBY_WAITING_FOR_FRIENDS");
        }
      } else {
        // Any invite mode other than these three leaves the label text as it was.
        switch (_gameSetupData.inviteMode) {
          case GameSetupData.InviteMode.NONE:
            _searchingLabel.text = LanguageManager.Gets("LOBBY_LOOKING_FOR_GAMES");
            break;
          case GameSetupData.InviteMode.INVITEE:
            _searchingLabel.text = LanguageManager.Gets("LOBBY_JOINING_GAME");
            break;
          case GameSetupData.InviteMode.INVITER:
            _searchingLabel.text = LanguageManager.Gets("LOBBY_CREATING_GAME");
            break;
        }
      }
      // The character object from an earlier player is not destroyed here, so both of its states
      // are hidden.
      if (_playerObject != null) {
        _playerReadyObject.SetActive(false);
        _playerWaitingObject.SetActive(false);
      }
    }

    if (_readyLabelObject != null) {
      _readyLabelObject.SetActive(_player != null);
    }

    if (_nameLabelObject != null) {
      // Shows the username, plus the elo score in brackets when the debug flag is on, e.g. "name
      // (1500)". A missing player or username gives "...".
      _nameLabel.text = _player != null && !string.IsNullOrEmpty(_player.username) ? _player.username + (Settings.debug.showEloScore ? " (" + _player.eloScore + ")" : string.Empty) : "...";
      _levelLabel.text = _player != null ? Singleton<PlayerLevelManager>.instance.GetLevelName(_player.level) : "...";
      _nameLabelObject.SetActive(_player != null);
    }
  }

  /// <summary>
  /// Removing a handler that was never added, such as steamIdChanged when the id was known at
  /// assignment, leaves the event unchanged in C#.
  /// </summary>
  private void _RemoveEventListeners() {
    if (_player != null) {
      _player.statusChange -= _HandlePlayerStatusChanged;
      _player.usernameChange -= _HandlePlayerUsernameChanged;
      _player.levelChanged -= _HandlePlayerLevelChanged;
      _player.wizardIdChange -= _HandlePlayerWizardIdChanged;
      _player.brickPackIdChange -= _HandlePlayerBrickPackIdChanged;
      _player.steamIdChanged -= _HandleSteamIdChanged;
    }
  }

  private void _OnBack() {
    if (back != null) {
      back();
    }
  }

  /// <summary>
  /// Plays a cheer on any status change that leaves the player ready, then redraws the slot.
  /// </summary>
  private void _HandlePlayerStatusChanged() {
    if (_player != null && _player.ready) {
      _PlaySelectAudio();
    }
    _UpdateView();
  }

  private void _HandlePlayerUsernameChanged() {
    _UpdateView();
  }

  private void _HandlePlayerLevelChanged() {
    _UpdateView();
  }

  private void _HandlePlayerWizardIdChanged() {
    _UpdateView();
  }

  private void _HandleSteamIdChanged() {
    _UpdateSteamAvatar();
  }

  private void _UpdateSteamAvatar() {
    if (_avatarComponent != null) {
      _avatarComponent.LoadAvatar(new CSteamID(_player.steamId));
    }
  }

  private void _HandlePlayerBrickPackIdChanged() {
    _UpdateView();
  }

  /// <summary>
  /// Reassigning the same player does nothing. A different player moves every subscription over and
  /// redraws the slot.
  /// </summary>
  private void _SetPlayer(NetPlayer player) {
    if (player != _player) {
      if (_player != null) {
        _RemoveEventListeners();
      }
      _player = player;
      if (_player != null) {
        _player.statusChange += _HandlePlayerStatusChanged;
        _player.usernameChange += _HandlePlayerUsernameChanged;
        _player.levelChanged += _HandlePlayerLevelChanged;
        _player.wizardIdChange += _HandlePlayerWizardIdChanged;
        _player.brickPackIdChange += _HandlePlayerBrickPackIdChanged;
        CSteamID steamID = new CSteamID(_player.steamId);
        // A known Steam id loads the avatar at once. Otherwise loading waits for steamIdChanged,
        // and that handler stays subscribed afterwards.
        if (steamID != CSteamID.Nil) {
          _UpdateSteamAvatar();
        } else {
          _player.steamIdChanged += _HandleSteamIdChanged;
        }
      }
      _UpdateView();
    }
  }

  private void _SetLocked(bool value) {
    _locked = value;
    _UpdateView();
  }
}
