/*
 * Runs the online lobby screen. On load it either resumes a session that is still connected or
 * starts matchmaking by finding, creating or joining an invited session. It then reacts to player
 * status changes to run a shared auto-start countdown, and at the end it tells every peer to enter
 * the game. The host (NetworkServer.active) owns the countdown and the game mode choice and
 * broadcasts both through message helpers created in _HandleConnected; clients rebuild the
 * countdown from the received times. _HandleStatusChange is the central rule engine, called on
 * load, by lobby component events and by polling in _HandleUpdate. The _allowReady and _locked
 * setters push its decisions to the lobby component, the navigation prompts and
 * NetManager.openToNewPlayers.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.NetworkSystem;
using DG.Tweening;
using UnityEngine.UI;

public class OnlineLobbyStateController : AbstractMenuStateController
{
    /// <summary>
    /// Countdown lengths in seconds: 60 once enough players are present, at most 10 when the lobby
    /// is full or someone joins, and 3 when everyone is ready. At 3 seconds or less left the timer
    /// blinks and players are locked in.
    /// </summary>
    private const float _AUTO_START_TIME = 60;
    private const float _MIN_START_TIME = 10;
    private const float _READY_START_TIME = 3;
    /// <summary>
    /// The host's lobby timeout is drawn between these bounds. Once it elapses, background searches
    /// pass false for capEloScores instead of true.
    /// </summary>
    private const float _TIME_OUT_TIME_MIN = 60;
    private const float _TIME_OUT_TIME_MAX = 120;
    /// <summary>
    /// The delay before the first background search of a lone host is drawn from this range; after
    /// that, searches are rescheduled every _BACKGROUND_SEARCH_INTERVAL_TIME seconds.
    /// </summary>
    private const float _INITIAL_BACKGROUND_SEARCH_WAIT_TIME_MIN = 5;
    private const float _INITIAL_BACKGROUND_SEARCH_WAIT_TIME_MAX = 30;
    private const float _BACKGROUND_SEARCH_INTERVAL_TIME = 5;
    /// <summary>
    /// Extra pixels the game mode indicator starts below its laid-out position, on top of its own
    /// height and the invisible border.
    /// </summary>
    private const int _TOP_TEXT_OFFSET = 5;
    
	private const int _MIN_PLAYERS = 2;
    private const int _MAX_PLAYERS = 4;
	
	/// <summary>
	/// Before the screen transitions in, status is re-evaluated every 2 seconds. If nothing settles
	/// within 10 seconds of the first evaluation, the session is dropped and a new search starts.
	/// </summary>
	private const float _PLAYER_STATUS_CHECK_RETRY_TIME = 2;
	private const float _PLAYER_STATUS_CHECK_TIMEOUT_TIME = 10;
	/// <summary>
	/// A returning local player with fewer recorded actions than this in the last game counts as
	/// idle and is sent back to the main menu.
	/// </summary>
	private const int _MIN_ACTIONS_LAST_GAME = 1;
	
    private const bool _DO_BACKGROUND_SEARCH = true;
    
    /// <summary>
    /// Both helpers are created in _HandleConnected and destroyed in
    /// _CleanupConnectedEventHandlers, so they are null whenever the lobby isn't connected.
    /// </summary>
    private QueuedNetworkMessageHelper<GameModeMessage> _gameModeMessageHelper;
    private NetworkMessageHelper<FloatMessage> _timeMessageHelper;
    
    private OnlineLobbyComponent _onlineLobbyComponent;
    
    private GameObject _gameModeView;
    private Vector2 _gameModeViewRectStartPos;
    
    /// <summary>
    /// Holds the mode chosen before entering, because Enable may clear _gameSetup.gameMode; it is
    /// used only for the background and ambient audio on load.
    /// </summary>
    private GameModeModel _localChosenGameMode;
    
    /// <summary>
    /// _connecting covers the time from starting a find or join until connect. _creating marks a
    /// pending CreateMatch so that connect starts the timeout. _joinFailed lets the following
    /// disconnect skip the host-left popup.
    /// </summary>
    private bool _connecting = false;
    private bool _creating = false;
    private bool _connected = false;
    private bool _joinFailed = false;
    /// <summary>
    /// Backing field for a write-only property whose setter acts only on a change of value.
    /// </summary>
    private bool __allowReady = true;
    
    private bool _allowReady
    {
        set { _SetAllowReady(value); }
    }

    /// <summary>
    /// A non-null _autoStartTimer means a countdown is running. The host creates it, and clients
    /// recreate it from each received time message.
    /// </summary>
    private Timer _autoStartTimer;
    private Timer _timeOutTimer;
    private Timer _backgroundSearchTimer;
    /// <summary>
    /// Makes _AllPlayersReady run once per countdown, when it first drops to _READY_START_TIME.
    /// </summary>
    private bool _readyStartTimeReached = false;
    private bool _timeoutCompleted = false;
    
    private GameObject _timerLabelObject;
    private GameObject _timerOn;
    private GameObject _timerOff;
    private TMPro.TextMeshProUGUI _timerOnLabel;
    private TMPro.TextMeshProUGUI _timerOffLabel;
    
    /// <summary>
    /// Values from the previous evaluation, compared to detect a join or a change in readiness.
    /// </summary>
    private int _prevPlayerCount = 0;
    private bool _prevAllReady = false;
    
    /// <summary>
    /// True once everyone is ready or the countdown is in its final seconds. While true, the back
    /// and invite prompts are hidden and the lobby is closed to new players.
    /// </summary>
    private bool __locked = false;
    private bool _locked
    {
        get { return __locked; }
        set { _SetLocked(value); }
    }
    
    private ConfirmPopup _confirmPopup;
    private MessagePopup _errorPopup;
	
    private bool _blinkTimer = false;
	
    private Tweener _gameModeViewTween;
    
    private GameModeModel _playingAmbientGameMode;
    /// <summary>
    /// True when every player not being destroyed reports Waiting or Ready. An empty player list
    /// also yields true.
    /// </summary>
    private bool _allWaitingOrReady
    {
        get { return _GetAllWaitingOrReady(); }
    }
    
    /// <summary>
    /// Set when load found an existing connection and kept it, as when returning from a finished
    /// game.
    /// </summary>
    private bool _repeatSession = false;
    
    private int _eloScore;
    private int _sessionJoinCount;
    
    private bool _transitionInFinished = false;
    
    /// <summary>
    /// Time.time of the latest status evaluation. _firstStatusChangedCheck stays at -1 until the
    /// first evaluation after Enable and marks the start of the 10 second settle timeout.
    /// </summary>
    private float _lastStatusChangedCheck = 0.0f;
	private float _firstStatusChangedCheck = -1.0f;
    private AbstractCommand _findMatchCommand = null;
    
    /// <summary>
    /// The transition in is started manually from _HandleUpdate once player statuses have settled.
    /// </summary>
    public OnlineLobbyStateController (string prevStateIn) : base(prevStateIn)
    {
        _sceneName = "OnlineLobby";
        _autoTransitionIn = false;
	}
    
    protected override void _OnStateLoaded ()
    {
        base._OnStateLoaded();
        
        // Inviters get a different header text; other modes keep the scene's default.
        UILanguageLabel headerLabel = GameObject.Find("Header/Text").GetComponent<UILanguageLabel>();
        if (_gameSetup.inviteMode == GameSetupData.InviteMode.INVITER)
        {
            headerLabel.languageID = "LOBBY_HEADER_INVITE_FRIENDS";
        }
        
        // The component's statusChange and back events drive _HandleStatusChange and _HandleBack.
        // Disable detaches them.
        _onlineLobbyComponent = new OnlineLobbyComponent (_gameSetup.inputs, _gameSetup.selectedWizardIds, _gameSetup.selectedBrickPacks, _gameSetup);
        _onlineLobbyComponent.statusChange += _HandleStatusChange;
        _onlineLobbyComponent.back += _HandleBack;
        
        _gameModeView = GameObject.Find("GameIndicator"); 
        RectTransform _gameModeViewRect = _gameModeView.GetComponent<RectTransform>();
        // The indicator is parked below its layout position by its height, the border and
        // _TOP_TEXT_OFFSET. _SwitchBackground slides it up by the height plus the border, so it
        // rests _TOP_TEXT_OFFSET lower than laid out. With a height of 100 and a border of 20, it
        // starts 125 down and ends 5 down.
        _gameModeViewRectStartPos = _gameModeViewRect.anchoredPosition - new Vector2(0, _gameModeViewRect.sizeDelta.y + GamePositionHelper.INVISIBLE_HEIGHT_BORDER + _TOP_TEXT_OFFSET);
        _gameModeViewRect.anchoredPosition = _gameModeViewRectStartPos;
        
        _timerLabelObject = GameObject.Find("UI Root/Container/TimerLabel");
        _timerOn = WBTools.FindChildByName(_timerLabelObject, "On");
        _timerOff = WBTools.FindChildByName(_timerLabelObject, "Off");
        _timerOnLabel = WBTools.FindChildByName(_timerOn, "Label").GetComponent<TMPro.TextMeshProUGUI>();
        _timerOffLabel = WBTools.FindChildByName(_timerOff, "Label").GetComponent<TMPro.TextMeshProUGUI>();
        _timerLabelObject.SetActive(false);
        _blinkTimer = false;
        _connected = false;
        
        // Forcing the backing field to true first makes the next assignment a real change, so the
        // setter runs and hides the continue item.
        __allowReady = true;
        _allowReady = false;
        _UpdateBackPrompt();
        _UpdateInvitePrompt();
        
        // The locally chosen mode is preferred because Enable may already have cleared
        // _gameSetup.gameMode.
        if (_localChosenGameMode != null)
        {
            _SwitchBackground(_localChosenGameMode.menuBackgroundFactory);
            _PlayAmbient(_localChosenGameMode);
        }
        else
        {
            _SwitchBackground();
            _PlayAmbient();
        }
        
        // The rounded leaderboard Elo is used for matchmaking, match creation and the elo stats in
        // _HandleConnected.
        _eloScore = Mathf.RoundToInt(Singleton<LeaderboardManager>.instance.GetLeaderboard(Singleton<LeaderboardId>.instance.ELO_SCORE).score);
        
        MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.eloScore.value = _eloScore;
        
        _repeatSession = false;
        
        // Still connected means the session survived a finished game; it is kept, replaced or
        // abandoned below.
        if (MonoBehaviourSingleton<NetManager>.instance.connected)
        {   
            bool forcedStop = false;
            // A private session ends on a matchmaker error or a host migration: a popup opens, the
            // connection drops and the player returns to the main menu.
            if (_gameSetup.privateGame)
            {
                if (MonoBehaviourSingleton<NetManager>.instance.ConsumeMatchmakerError())
                {
                    MessagePopup errorPopup = new MessagePopup(LanguageManager.Gets("POPUP_NETWORK_ERROR_TITLE"), LanguageManager.Gets("POPUP_NETWORK_ERROR_MESSAGE"), true, true);
                    errorPopup.Open();
                    
                    _Disconnect();
                    
                    _LeaveState("MAIN_MENU", null);
                    return;
                }
                if (MonoBehaviourSingleton<NetManager>.instance.migrated)
                {
                    MessagePopup errorPopup = new MessagePopup(LanguageManager.Gets("POPUP_INVITE_HOST_LEFT_TITLE"), LanguageManager.Gets("POPUP_INVITE_HOST_LEFT_MESSAGE"), true, true);
                    errorPopup.Open();
                    
                    _Disconnect();
                    
                    _LeaveState("MAIN_MENU", null);
                    return;
                }
            }
            else
            {
                // A public session is replaced by a fresh search after an error, a migration, or
                // when the local peer is alone; forcedStop then skips the repeat-session setup.
                if (MonoBehaviourSingleton<NetManager>.instance.ConsumeMatchmakerError() ||
                    NetPlayer.players.Count == 1 ||
                    MonoBehaviourSingleton<NetManager>.instance.migrated)
                {
                    _Disconnect();
                    
                    _FindMatch(true);
                    
                    forcedStop = true;
                }
            }
            
			// The idle check runs after either branch above and can still abort to the main menu.
			foreach (NetPlayer player in NetPlayer.GetLocalPlayers())
			{
				if(player.numActionsLastGame < _MIN_ACTIONS_LAST_GAME)
				{
					Debug.Log( "Disconnecting for IDLE: LocalPlayer numActions: " + player.numActionsLastGame );
					_Disconnect();
                    
                    _LeaveState("MAIN_MENU", null);
                    return;
				}
			}
			
            if (!forcedStop)
            {
                // Repeated session    
                _repeatSession = true;
                
                // Only the host re-rolls the mode, for invite sessions or for quick match when the
                // remote setting asks for it.
                if (NetworkServer.active)
                {
                    if (_gameSetup.inviteMode == GameSetupData.InviteMode.INVITER || 
                        (_gameSetup.gameTypeFlowModel.id == "QUICK_MATCH" && Singleton<SaveDataManager>.instance.GetSaveModel<RemoteSettings>("RS").quickMatchRandomRandom))
                    {
                        _SelectRandomMode();   
                    }
                    
                    // An inviter left alone sends the invite again.
                    if (_gameSetup.inviteMode == GameSetupData.InviteMode.INVITER &&
                        NetPlayer.players.Count == 1)
                    {
                        MonoBehaviourSingleton<NetManager>.instance.Invite();
                    }
                }
                
                // Disable removed the connect-time handlers and helpers on the previous exit, so
                // running the connect handler again restores them. Local players are then set to
                // Waiting because Disable reset every status to None.
                _HandleConnected();
                foreach (NetPlayer player in NetPlayer.GetLocalPlayers())
                {
                    player.status = NetPlayer.ReadyStatus.Waiting;
                }
            }
        }
        else
        {
            // Without a connection, the invite mode picks how to get one: search, join the invited
            // session, or create a private match.
            switch (_gameSetup.inviteMode)
            {
                case GameSetupData.InviteMode.NONE:
                    _FindMatch(true);
                break;
                case GameSetupData.InviteMode.INVITEE:
                    _connecting = true;
                    MonoBehaviourSingleton<NetManager>.instance.JoinInvitedSession(1);
                break;
                case GameSetupData.InviteMode.INVITER:
                    _connecting = true;
                    _CreateMatch(true);
                break;
            }
        }
        
		// Evaluates status immediately so the countdown and the prompts reflect the current
		// players.
		_HandleStatusChange();
    }
    
	public override void Enable (string prevStateName, object data = null)
    {
        base.Enable(prevStateName, data);
        
        // The first input becomes the menu controller when any inputs exist.
        if (_gameSetup.inputs != null && _gameSetup.inputs.Length > 0)
        {
            _controller = _gameSetup.inputs[0];
        }
        
        _localChosenGameMode = _gameSetup.gameMode;
        
        // Once the mode is cleared, a host picks a random one in _HandleConnected and a client
        // waits for the host's GameModeMessage.
        if (prevStateName == "GAME_MODE_SELECT")
        {
            // Local host game mode select menu
            _gameSetup.gameMode = null;
        }
        
        _transitionInFinished = false;
		// Resetting this restarts the 10 second settle timeout for this visit.
		_firstStatusChangedCheck = -1.0f;
        
        // Every subscription here has a matching removal in Disable.
        MonoBehaviourSingleton<NetManager>.instance.connect += _HandleConnected;
        MonoBehaviourSingleton<NetManager>.instance.disconnect += _HandleDisconnected;
        MonoBehaviourSingleton<NetManager>.instance.error += _HandleError;
        MonoBehaviourSingleton<NetManager>.instance.matchmakerDisconnect += _HandleDisconnected;
        MonoBehaviourSingleton<NetManager>.instance.matchmakerError += _HandleError;
        MonoBehaviourSingleton<NetManager>.instance.joinFail += _HandleJoinFailed;
    }
    
    public override void Disable (string nextStateName)
    {
        base.Disable(nextStateName);
        
        // The removals are guarded by exists, so teardown still runs when the NetManager singleton
        // isn't present.
        if (MonoBehaviourSingleton<NetManager>.exists)
        {
            MonoBehaviourSingleton<NetManager>.instance.connect -= _HandleConnected;
            MonoBehaviourSingleton<NetManager>.instance.error -= _HandleError;
            MonoBehaviourSingleton<NetManager>.instance.disconnect -= _HandleDisconnected;
            MonoBehaviourSingleton<NetManager>.instance.matchmakerDisconnect -= _HandleDisconnected;
            MonoBehaviourSingleton<NetManager>.instance.matchmakerError -= _HandleError;
            MonoBehaviourSingleton<NetManager>.instance.joinFail -= _HandleJoinFailed;
        }
        
        _CleanupConnectedEventHandlers ();
        
        if (_onlineLobbyComponent != null)
        {
            _onlineLobbyComponent.statusChange -= _HandleStatusChange;
            _onlineLobbyComponent.back -= _HandleBack;
            _onlineLobbyComponent.Cleanup();
            _onlineLobbyComponent = null;
        }
        
        if (_playingAmbientGameMode != null)
        {
            _playingAmbientGameMode = null;
        }
        
        _CleanupAutoStartTimer(true);
        _CleanupTimeOutTimer();
        _CleanupBackgroundSearchTimer();
        _CleanupConfirmPopup();
        _CleanupErrorPopup();
        _CleanupGameModeViewTween();
        _CleanupFindMatchCommand();
        
        // Resetting statuses to None means the next visit waits for players to report Waiting or
        // Ready again before transitioning in.
        foreach (NetPlayer player in NetPlayer.players)
        {
            player.status = NetPlayer.ReadyStatus.None;
        }
    }
    
    /// <summary>
    /// Detaches everything attached in _HandleConnected. Each part checks for null, so it can be
    /// called more than once.
    /// </summary>
    private void _CleanupConnectedEventHandlers ()
    {
        if (MonoBehaviourSingleton<NetManager>.exists && MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper != null)
        {
            MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper.serverReceiveMessage -= _HandleServerReceivedStateMessage;
            MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper.receiveMessage -= _HandleReceivedStateMessage;
        }
        
        if (_gameModeMessageHelper != null)
        {
            _gameModeMessageHelper.receiveMessage -= _HandleReceivedGameModeMessage;
            _gameModeMessageHelper.Cleanup();
            _gameModeMessageHelper = null;
        }
        
        if (_timeMessageHelper != null)
        {
            _timeMessageHelper.receiveMessage -= _HandleReceivedTimeMessage;
            _timeMessageHelper.Cleanup();
            _timeMessageHelper = null;
        }
    }
    
    private void _CleanupTimeOutTimer ()
    {
        if (_timeOutTimer != null)
        {
            _timeOutTimer.complete -= _HandleTimeOutTimerComplete;
            _timeOutTimer = null;
        }
    }
    
    private void _CleanupBackgroundSearchTimer ()
    {
        if (_backgroundSearchTimer != null)
        {
            _backgroundSearchTimer.complete -= _HandleBackgroundSearchTimerComplete;
            _backgroundSearchTimer = null;
        }
    }
    
    /// <summary>
    /// Only the host, or a forced call, clears the countdown. A non-forced host call also
    /// broadcasts -1 so clients stop theirs; forced calls stay local.
    /// </summary>
    private void _CleanupAutoStartTimer (bool forced)
    {
        if (NetworkServer.active || forced)
        {
            if (_autoStartTimer != null)
            {
                _autoStartTimer.complete -= _HandleAutoStartTimerComplete;
                _autoStartTimer = null;
            }
            _readyStartTimeReached = false;
            
            if (!forced)
            {
                _SendAutoStartTimeCleanup();
            }
        }
    }
    
    /// <summary>
    /// All handlers are removed before the popup is cleaned up, so none of this controller's
    /// handlers stays attached to it.
    /// </summary>
    private void _CleanupConfirmPopup ()
    {
        if (_confirmPopup != null)
        {
            _RemoveConfirmPopupListeners();
            _confirmPopup.close -= _HandleConfirmPopupClosed;
            _confirmPopup.Cleanup();
        }
    }
    
    /// <summary>
    /// Removes only confirm and cancel and leaves close attached, so _HandleConfirmPopupClosed
    /// still runs the full cleanup when the popup closes.
    /// </summary>
    private void _RemoveConfirmPopupListeners ()
    {
        if (_confirmPopup != null)
        {
            _confirmPopup.cancel -= _HandleBackCanceled;
            _confirmPopup.confirm -= _HandleBackConfirmed;
        }
    }
    
    private void _CleanupErrorPopup ()
    {
        if (_errorPopup != null)
        {
            _errorPopup.close -= _HandlePopupClosed;
            _errorPopup.Cleanup();
            _errorPopup = null;
        }
    }
    
    private void _CleanupGameModeViewTween ()
    {
        if (_gameModeViewTween != null)
        {
            if (_gameModeViewTween.IsActive())
            {
                _gameModeViewTween.Kill();
                _gameModeViewTween = null;
            }
        }
    }
    
    private void _CleanupFindMatchCommand ()
    {
        if (_findMatchCommand != null)
        {
            _findMatchCommand.Cleanup ();
            _findMatchCommand = null;
        }
    }
    
    /// <summary>
    /// The back and continue items are keyed by constants. The invite item uses "INVITE", which
    /// _UpdateInvitePrompt looks up and _HandleAction matches with the input id appended.
    /// </summary>
    protected override void _CreateNavigationMenu ()
    {
        _navigationMenu.AddMenuItem (new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_RED", "NAVIGATION_BACK", _BACK), "RIGHT");
        _navigationMenu.AddMenuItem (new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_YELLOW", "NAVIGATION_CONTINUE_LOBBY", _CONTINUE), "RIGHT");
        _navigationMenu.AddMenuItem (new NavigationMenuItemStruct("NAVIGATION_MENU_ITEM_YELLOW", "NAVIGATION_INVITE_FRIEND", "INVITE"), "RIGHT");    
    }
    
    /// <summary>
    /// An explicit factory wins; otherwise the current game mode's menu background is used. With
    /// neither, the background is left as it is.
    /// </summary>
    private void _SwitchBackground (BackgroundsFactory forcedBackgrounds = null)
    {
        if (forcedBackgrounds != null)
        {
            _backgroundController.SetBackgroundsFactory (forcedBackgrounds);
        }
        else if (_gameSetup.gameMode != null && _gameSetup.gameMode.menuBackgroundFactory != null)
        {
            _backgroundController.SetBackgroundsFactory (_gameSetup.gameMode.menuBackgroundFactory);
        }
        
        TMPro.TextMeshProUGUI title = WBTools.FindChildByName(_gameModeView, "ModeTitle/Label").GetComponent<TMPro.TextMeshProUGUI>();
        TMPro.TextMeshProUGUI subtitle = WBTools.FindChildByName(_gameModeView, "DifficultyTitle/Label").GetComponent<TMPro.TextMeshProUGUI>();
        GameObject iconContainer = WBTools.FindChildByName (_gameModeView, "IconContainer");
        
        // Old icons are destroyed first so only the newly instantiated one remains.
        foreach (Transform child in iconContainer.transform)
        {
            GameObject.Destroy (child.gameObject);
        }
        
        bool found = false;
        // Cup flows show the cup title and icon with no subtitle. Quick match and other flows fall
        // back to the mode's world title, difficulty subtitle and icon.
        if (_gameSetup.gameTypeFlowModel != null && _gameSetup.gameTypeFlowModel.id != "QUICK_MATCH")
        {
            string selectedGTFModelId = _gameSetup.gameTypeFlowModel.id;
            title.text = LanguageManager.Gets("CUP_" + selectedGTFModelId);
            subtitle.text = string.Empty;
            Singleton<ResourceManager>.instance.InstantiateByName ("EXPLANATION_DIFFICULTY_IMAGE_" + selectedGTFModelId, Vector3.zero, iconContainer);
            found = true;
        }
        else if (_gameSetup.gameMode != null && _gameSetup.gameMode.parentWorld != null)
        {
            title.text = LanguageManager.Gets("MODE_" + _gameSetup.gameMode.parentWorld.type);
            subtitle.text = LanguageManager.Gets("DIFFICULTY_" + _gameSetup.gameMode.type);
            Singleton<ResourceManager>.instance.InstantiateByName ("EXPLANATION_DIFFICULTY_IMAGE_" + _gameSetup.gameMode.type, Vector3.zero, iconContainer);
            found = true;
        }
        
        // The indicator is reset to its parked position and slides up over 0.3 seconds only when a
        // title was set.
        if (found) {
            RectTransform _gameModeViewRect = _gameModeView.GetComponent<RectTransform>();
            _gameModeViewRect.anchoredPosition = _gameModeViewRectStartPos;
            
            _CleanupGameModeViewTween();
            _gameModeViewTween = _gameModeViewRect.DOAnchorPos (_gameModeViewRect.anchoredPosition + new Vector2(0, _gameModeViewRect.sizeDelta.y + GamePositionHelper.INVISIBLE_HEIGHT_BORDER), 0.3f);
        }
    }
    
    /// <summary>
    /// The argument overrides the setup's mode. Ambient tracks restart only when the mode differs
    /// from the one already playing, so repeated calls don't restart the music. Disable clears
    /// _playingAmbientGameMode so the next visit starts fresh.
    /// </summary>
    private void _PlayAmbient (GameModeModel gameMode = null)
    {
        if (gameMode != null || _gameSetup.gameMode != null)
        {
            if (gameMode == null)
            {
                gameMode = _gameSetup.gameMode;
            }
            
            if (_playingAmbientGameMode != gameMode)
            {
                _playingAmbientGameMode = gameMode;
                new MusicStopByTypeEffect ("AMBIENT", true).Start();
                
                foreach (string ambient in gameMode.gameModeFactory.ambientAudio)
                {
                    new MusicPlayEffect (ambient, "AMBIENT", 1, true, 0, true).Start();
                }   
            }
        }
    }
    
    private void _SelectRandomMode ()
    {
        // The integer Random.Range excludes its upper bound, so with 3 modes the index is 0, 1 or
        // 2.
        _gameSetup.gameMode = _gameSetup.gameModes [ Random.Range (0, _gameSetup.gameModes.Count) ];
        _SwitchBackground();
        _PlayAmbient();
    }
    
    /// <summary>
    /// Returns early while the error popup is open, since closing that popup leaves for the main
    /// menu. _sessionJoinCount counts attempts and is reported on ROOM_FULL.
    /// </summary>
    private void _FindMatch (bool regional, bool capEloScores = true, bool backgroundSearch = false)
    {
        if (_errorPopup != null)
		{
			return;
		}
		
        if (Settings.debug.skipEloSearch || !Singleton<SaveDataManager>.instance.GetSaveModel<RemoteSettings>("RS").capEloSearch)
        {
            capEloScores = false;
        }
        
		capEloScores = false;
		
        _ResetMatchingGameStats();
        
        // Any earlier command is cleaned up before the new one starts. A found match goes to
        // _HandleMatchFound, and no match leads to _CreateMatch.
        _connecting = true;
        _sessionJoinCount++;
        _CleanupFindMatchCommand();
        _findMatchCommand = new FindMatchCommand (regional, _gameSetup.inputs.Length, _gameSetup.selectedWorld, _gameSetup.selectedType, _gameSetup.gameTypeFlowModel.id, _eloScore, capEloScores, backgroundSearch, _HandleMatchFound, _HandleNoMatchFound);
        _findMatchCommand.Execute();
    }
    
    /// <summary>
    /// A random mode is picked first so that the world and mode types sent with the match exist.
    /// </summary>
    private void _CreateMatch (bool privateMatch = false)
    {
        _CleanupFindMatchCommand();
        _ResetMatchingGameStats();
        _SelectRandomMode();
        
        string worldType = _gameSetup.gameMode.parentWorld.type;
        string modeType = _gameSetup.gameMode.type;
        string gameTypeFlowId = _gameSetup.gameTypeFlowModel.id;
        
        // _creating tells _HandleConnected to start the lobby timeout. The name is the cup title
        // plus a space (skipped for quick match), then the world and the difficulty separated by a
        // space.
        _creating = true;
        string name = gameTypeFlowId != "QUICK_MATCH" ? (LanguageManager.Gets("CUP_" + gameTypeFlowId) + " ") : string.Empty;
        name += LanguageManager.Gets("MODE_" + _gameSetup.selectedWorld) + " " + LanguageManager.Gets("DIFFICULTY_" + _gameSetup.selectedType);
        MonoBehaviourSingleton<NetManager>.instance.CreateMatch(_gameSetup.inputs.Length, name, worldType, modeType, gameTypeFlowId, _eloScore, privateMatch);
    }
    
    /// <summary>
    /// Leaving is blocked while the lobby is closed to new players or a player hasn't reported
    /// Waiting or Ready.
    /// </summary>
    protected override void _GoBack ()
    {
        if (!MonoBehaviourSingleton<NetManager>.instance.openToNewPlayers)
        {
            return;
        }
        
        if (!_allWaitingOrReady)
        {
            return;
        }
        
        new LocalAudioEffect ("SFX_MENU_CANCEL", 1, 0, 1, false, false, true).Start();
        
        MonoBehaviourSingleton<AudioManager>.instance.StopMusic ();
        MonoBehaviourSingleton<NetManager>.instance.CleanupObjects();
        MonoBehaviourSingleton<NetManager>.instance.Disconnect();
        
        // Invitees, and inviters who came with specific invite ids, return to the main menu. Other
        // players go back to player select, or to game mode select for quick match without the
        // random remote setting.
        if (_gameSetup.inviteMode == GameSetupData.InviteMode.INVITEE)
        {
            _LeaveState("MAIN_MENU", null);
        }
        else if (_gameSetup.inviteMode == GameSetupData.InviteMode.INVITER && _gameSetup.inviteIds != null)
        {
            _LeaveState("MAIN_MENU", null);
        }
        else
        {
            if (_gameSetup.gameTypeFlowModel.id != "QUICK_MATCH" || Singleton<SaveDataManager>.instance.GetSaveModel<RemoteSettings>("RS").quickMatchRandomRandom)
            {
                _LeaveState("ONLINE_PLAYER_SELECT", _gameSetup);
            }
            else
            {
                _LeaveState("GAME_MODE_SELECT", _gameSetup);
            }
        }
    }
    
    /// <summary>
    /// -1 hides the label, and values from 0 to 3 make it blink. Sounds play only when the shown
    /// number changes, once each at 3, 2 and 1 with rising pitch.
    /// </summary>
    private void _SetTime (int time = -1)
    {
        _timerLabelObject.SetActive(time != -1);
        _blinkTimer = (time >= 0 && time <= _READY_START_TIME);
        if (_timerOnLabel.text != time.ToString())
        {
            _timerOnLabel.text = time.ToString();
            _timerOffLabel.text = time.ToString();
            if (time == 3) {new AudioEffect ("SFX_COUNT", 1, 0, 1, false, false, true, true).Start();}
            if (time == 2) {new AudioEffect ("SFX_COUNT", 1, 0, 1.1666666f, false, false, true, true).Start();}
            if (time == 1) {new AudioEffect ("SFX_COUNT", 1, 0, 1.3333334f, false, false, true, true).Start();}
        }
    }
    
    /// <summary>
    /// Local timers, handlers and the find command are torn down and the flags cleared before
    /// NetManager drops the connection.
    /// </summary>
    private void _Disconnect ()
    {
        _CleanupAutoStartTimer(true);
        _CleanupConnectedEventHandlers();
        _CleanupFindMatchCommand();
        
        if (_onlineLobbyComponent != null)
        {
            _onlineLobbyComponent.SetConnected (false);
        }
        
        _connected = false;
        _connecting = false;
        _joinFailed = false;
        
        MonoBehaviourSingleton<NetManager>.instance.CleanupObjects();
        MonoBehaviourSingleton<NetManager>.instance.Disconnect();
    }
    
    /// <summary>
    /// Forced always restarts the countdown. Max restarts it when less than time is left, and Min
    /// restarts it when more is left. For example, with 4 seconds left and a new player joining a
    /// public lobby, Min 60 keeps the timer and Max 10 restarts it at 10. The host then broadcasts
    /// the remaining time.
    /// </summary>
    private void _SetAutoStartTimer (float time, TimerMode mode, bool forced = false)
    {
        // Clients pass forced as true when applying a received time. _SendAutoStartTime still
        // checks NetworkServer.active, so clients don't rebroadcast.
        if (NetworkServer.active || forced)
        {
            if (mode == TimerMode.Forced || (mode == TimerMode.Max && _autoStartTimer != null && _autoStartTimer.timeLeft < time) || (mode == TimerMode.Min && _autoStartTimer != null && _autoStartTimer.timeLeft > time))
            {
                _CleanupAutoStartTimer(true);
            }
            
            if (_autoStartTimer == null)
            {
                _autoStartTimer = new Timer (time);
                _autoStartTimer.complete += _HandleAutoStartTimerComplete;
                _readyStartTimeReached = false;
            }
            
            _SendAutoStartTime();
        }
    }
    
    /// <summary>
    /// Closes any quit confirmation, hides the ready option and locks the lobby.
    /// </summary>
    private void _AllPlayersReady ()
    {
        _CleanupConfirmPopup();
        _allowReady = false;
        _locked = true;
    }
    
    private void _UnReadyPlayers ()
    {
        foreach (NetPlayer player in NetPlayer.players)
        {
            player.ready = false;
        }
    }
    
    private void _SendAutoStartTime ()
    {
        if (NetworkServer.active && _autoStartTimer != null)
        {
            _timeMessageHelper.Send (new FloatMessage(_autoStartTimer.timeLeft));
        }
    }
    
    /// <summary>
    /// -1 is the stop signal that _HandleReceivedTimeMessage checks for with time &lt; 0.
    /// </summary>
    private void _SendAutoStartTimeCleanup ()
    {
        if (NetworkServer.active)
        {
            _timeMessageHelper.Send (new FloatMessage(-1));
        }
    }
    
    /// <summary>
    /// Clears the session outcome stats before each matchmaking attempt.
    /// </summary>
    private void _ResetMatchingGameStats ()
    {
        MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.sessionCreated.value = false;
        MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.sessionJoined.value = false;
        MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.sessionTimedOut.value = false;
    }
    
    private void _UpdateBackPrompt ()
    {
        NavigationMenuItem back = _navigationMenu.GetItem(_BACK);
        if (back != null)
        {
            back.SetActive (!_locked);
        }
    }
    
    private void _UpdateInvitePrompt ()
    {
        NavigationMenuItem invite = _navigationMenu.GetItem("INVITE");
        if (invite != null)
        {
            invite.SetActive (_IsInviteAllowed());
        }
    }
    
    /// <summary>
    /// Inviting requires a live connection and an unlocked lobby.
    /// </summary>
    private bool _IsInviteAllowed ()
    {
        return !_locked && _connected;
    }
    
    /// <summary>
    /// The countdown ticks in _HandleUpdate only after this flag is set.
    /// </summary>
    protected override void _TransitionInFinished ()
    {
        _transitionInFinished = true;
        
        base._TransitionInFinished();
    }
    
    /// <summary>
    /// Only a host with fewer than 2 non-destroying players keeps a search timer. If none exists it
    /// creates one for 5 seconds; otherwise the timer and any running find command are stopped. The
    /// first timer comes from _HandleConnected with a random 5 to 30 second delay.
    /// </summary>
    private void _UpdateBackgroundSearchTimer ()
    {
        int playerCount = NetPlayer.players.Count;
        foreach (NetPlayer player in NetPlayer.players)
        {
            if (player.destroying)
            {
                playerCount--;
            }
        }
        
        bool backgroundSearching = (NetworkServer.active && playerCount < 2);
        if (backgroundSearching && _backgroundSearchTimer == null)
        {
            _StartBackgroundSearchTimer (_BACKGROUND_SEARCH_INTERVAL_TIME);   
        }
        else if (!backgroundSearching && _backgroundSearchTimer != null)
        {
            _StopBackgroundSearchTimer();
        }
        
        if (_backgroundSearchTimer != null)
        {
            _backgroundSearchTimer.Update();
        }
    }
    
    private void _StartBackgroundSearchTimer (float time)
    {
        if (_backgroundSearchTimer == null)
        {
            _backgroundSearchTimer = new Timer (time);
            _backgroundSearchTimer.complete += _HandleBackgroundSearchTimerComplete;
        }
    }
    
    private void _StopBackgroundSearchTimer ()
    {
        _CleanupFindMatchCommand();
        _CleanupBackgroundSearchTimer();
    }
    
    /// <summary>
    /// Returns early once Disable has cleared the lobby component or NetManager is gone.
    /// </summary>
    private void _HandleStatusChange ()
    {
        if (!MonoBehaviourSingleton<NetManager>.exists || _onlineLobbyComponent == null)
        {
            return;
        }
        
        // The host resends the current mode on every evaluation so newly joined clients receive
        // it.
        if (NetworkServer.active)
        {
            _gameModeMessageHelper.ForceResend();
        }
        
        // When all players have settled and openToNewPlayers equals _locked, the two are out of
        // step, so openToNewPlayers is set to !_locked.
        if (_allWaitingOrReady && _locked == MonoBehaviourSingleton<NetManager>.instance.openToNewPlayers)
        {
            MonoBehaviourSingleton<NetManager>.instance.openToNewPlayers = !_locked;
        }
        
        int playerCount = NetPlayer.players.Count;
        foreach (NetPlayer player in NetPlayer.players)
        {
            if (player.destroying)
            {
                playerCount--;
            }
        }
        
        // The checks run in order: all ready with at least 2 players locks in a 3 second
        // countdown. Otherwise a full lobby caps the countdown at 10 seconds and stays open while
        // more than 3 remain. 2 or 3 players run the public countdown, and fewer than 2 cancel it
        // and clear readiness.
        if (_onlineLobbyComponent.ready && playerCount >= _MIN_PLAYERS)
        {
            _SetAutoStartTimer (_READY_START_TIME, TimerMode.Forced);
            _blinkTimer = true;
            _AllPlayersReady ();
        }
        else if (playerCount == _MAX_PLAYERS)
        {
            _SetAutoStartTimer (_MIN_START_TIME, TimerMode.Min);
            
            if (_autoStartTimer != null && _autoStartTimer.timeLeft > _READY_START_TIME)
            {
                _allowReady = true;
                _locked = false;
            }
        }
        else if (playerCount >= _MIN_PLAYERS)
        {
            if (!_gameSetup.privateGame)
            {
                // Public lobbies cap the countdown at 60 seconds. A join or a change in readiness
                // also ensures at least 10 seconds remain, so a timer at 45 stays at 45 but one at
                // 4 becomes 10.
                _SetAutoStartTimer (_AUTO_START_TIME, TimerMode.Min);
                
                if (_prevPlayerCount < playerCount || _prevAllReady != _onlineLobbyComponent.ready)
                {
                    _SetAutoStartTimer (_MIN_START_TIME, TimerMode.Max);
                }
            }
            else
            {
                // Private games have no auto-start; the host cleanup also stops clients'
                // countdowns.
                _CleanupAutoStartTimer(false);
            }
            
            // The ready option stays visible only while some local player isn't ready.
            bool localPlayersReady = true;
            foreach (NetPlayer player in NetPlayer.GetLocalPlayers())
            {
                if (!player.ready)
                {
                    localPlayersReady = false;
                    break;
                }
            }
			
            _allowReady = !localPlayersReady;
            _locked = false;
        }
        else if (playerCount < _MIN_PLAYERS)
        {
            _CleanupAutoStartTimer(false);
            _allowReady = false;
            _locked = false;
            _UnReadyPlayers();
        }
        
        // After a join, the remaining time is broadcast again so the newcomer sees the countdown.
        if (_prevPlayerCount < playerCount)
        {
            _SendAutoStartTime();
        }
        _prevPlayerCount = playerCount;
        _prevAllReady = _onlineLobbyComponent.ready;
		
        // These timestamps drive the 2 second retry and the 10 second settle timeout in
        // _HandleUpdate.
        _lastStatusChangedCheck = Time.time;
        if (_firstStatusChangedCheck < 0.0f)
        {
            _firstStatusChangedCheck = _lastStatusChangedCheck;
        }
        _UpdateBackPrompt();
    }
    
    private void _HandleAutoStartTimerComplete (Timer obj)
    {
        // Runs on every peer whose countdown ends, but only the host sends the "GAME" state.
        // _HandleReceivedStateMessage moves each receiver into that state.
        _CleanupAutoStartTimer(true);
        _CleanupConfirmPopup();
        
        if (NetworkServer.active)
        {
            MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper.Send (new StringMessage ("GAME"));
        }
    }
    
    private void _HandleTimeOutTimerComplete (Timer obj)
    {
        _CleanupTimeOutTimer();
        _timeoutCompleted = true;
    }
    
    /// <summary>
    /// Background searches are non-regional. The capEloScores argument turns false once the lobby
    /// timeout has completed.
    /// </summary>
    private void _HandleBackgroundSearchTimerComplete (Timer obj)
    {
        _CleanupBackgroundSearchTimer();
        
        _FindMatch (false, !_timeoutCompleted, true);
    }
    
    protected override void _HandleUpdate ()
    {
        base._HandleUpdate ();
        
        // Nothing more is processed once this state has started leaving.
        if (_transitionOutStarted)
        {
            return;
        }
        
        if (!_transitionInStarted)
        {
            // The screen is revealed once every player is Waiting or Ready and openToNewPlayers
            // already equals !_locked.
            if (_allWaitingOrReady && _locked != MonoBehaviourSingleton<NetManager>.instance.openToNewPlayers)
            {
                _StartTransitionIn (0);
            }
            else if (_firstStatusChangedCheck > 0.0f && Time.time > _firstStatusChangedCheck + _PLAYER_STATUS_CHECK_TIMEOUT_TIME)
            {
                _Disconnect();
                
                _FindMatch (true);
				
                _StartTransitionIn (0);
            }
			else if (Time.time > _lastStatusChangedCheck + _PLAYER_STATUS_CHECK_RETRY_TIME)
			{                
                _HandleStatusChange();
            }
        }
        
        if (_onlineLobbyComponent != null)
        {
            _onlineLobbyComponent.Update ();
        }
        
        // The timeout advances only while fewer than 2 players are present, so it measures time
        // spent waiting for others.
        if (_timeOutTimer != null && NetPlayer.players.Count < _MIN_PLAYERS)
        {
            _timeOutTimer.Update();
        }
        
        // Update can fire the completion handler, which nulls the timer, so the timer is checked
        // again before use.
        if (_autoStartTimer != null && _transitionInFinished)
        {
            _autoStartTimer.Update();
            if (_autoStartTimer != null)
            {
                if (_timerOn != null && _timerOff != null)
                {
                    if (_blinkTimer)
                    {
                        // The sine completes 4 cycles per second of remaining time, so the label
                        // flips on and off 4 times a second. At 2.9 seconds, 11.6 cycles give a
                        // negative value and the off label shows.
                        _timerOn.SetActive(Mathf.Sin(_autoStartTimer.timeLeft * Mathf.PI * 2 * 4) > 0);
                        _timerOff.SetActive(Mathf.Sin(_autoStartTimer.timeLeft * Mathf.PI * 2 * 4) <= 0);
                    }
                    else
                    {
                        _timerOn.SetActive(true);
                        _timerOff.SetActive(false);
                    }
                }
                // Rounding up shows 3 while 2.1 seconds remain.
                _SetTime (Mathf.CeilToInt(_autoStartTimer.timeLeft));
                // Entering the final seconds locks the lobby once per countdown.
                if (_autoStartTimer.timeLeft <= _READY_START_TIME && !_readyStartTimeReached)
                {
                    _AllPlayersReady ();
                    _readyStartTimeReached = true;
                }
            }
            else
            {
                _SetTime (-1);
            }
        }
        else
        {
            _SetTime (-1);
        }
        
        _UpdateBackgroundSearchTimer();
    }
    
    /// <summary>
    /// Uses the same guards as _GoBack. A player alone leaves directly; otherwise a confirmation
    /// popup asks first.
    /// </summary>
    private void _HandleBack ()
    {   
        if (!MonoBehaviourSingleton<NetManager>.instance.openToNewPlayers)
        {
            return;
        }
        
        if (!_allWaitingOrReady)
        {
            return;
        }
        
        if (NetPlayer.players.Count <= 1)
        {     
            _GoBack();
        }
        else
        {
            _confirmPopup = new ConfirmPopup (LanguageManager.Gets("POPUP_QUIT_TITLE"), LanguageManager.Gets("POPUP_QUIT_MESSAGE"));
            _confirmPopup.confirm += _HandleBackConfirmed;
            _confirmPopup.cancel += _HandleBackCanceled;
            _confirmPopup.close += _HandleConfirmPopupClosed;
            _confirmPopup.Open();
        }
    }
    
    /// <summary>
    /// Runs when NetManager reports a connection and again from _OnStateLoaded for a repeat
    /// session. Only newly created, non-inviter sessions get a random lobby timeout, unless the
    /// debug flag disables it.
    /// </summary>
    private void _HandleConnected ()
    {
        if (_creating && !Settings.debug.disableLobbyTimeout)
        {
            _CleanupTimeOutTimer();
            if (_gameSetup.inviteMode != GameSetupData.InviteMode.INVITER)
            {
                float timeOutTime = Random.Range (_TIME_OUT_TIME_MIN, _TIME_OUT_TIME_MAX);
                _timeOutTimer = new Timer (timeOutTime);
                _timeOutTimer.complete += _HandleTimeOutTimerComplete;
                _timeoutCompleted = false;
            }
        }
        _creating = false;
        
        _connecting = false;
        _CleanupFindMatchCommand();
        _connected = true;
        _UpdateBackPrompt();
        _UpdateInvitePrompt();
        
        if (_onlineLobbyComponent != null)
        {
            _onlineLobbyComponent.SetConnected (true);
        }
        
        // These subscriptions and the helpers below are undone in _CleanupConnectedEventHandlers.
        MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper.serverReceiveMessage += _HandleServerReceivedStateMessage;
        MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper.receiveMessage += _HandleReceivedStateMessage;
        
        _gameModeMessageHelper = new QueuedNetworkMessageHelper<GameModeMessage> (109);
        _gameModeMessageHelper.receiveMessage += _HandleReceivedGameModeMessage;
        _timeMessageHelper = new NetworkMessageHelper <FloatMessage>(116, true);
        _timeMessageHelper.receiveMessage += _HandleReceivedTimeMessage;
        
        if (NetworkServer.active)
        {
            // The host picks a mode if none is set, then broadcasts it with the world, type, flow
            // and random seed so every peer shares the setup.
            if (_gameSetup.gameMode == null)
            {
                _SelectRandomMode ();
            }
            
            string gameModeId = _gameSetup.gameMode.id;
            string gameTypeFlowId = _gameSetup.gameTypeFlowModel.id;
            
            _gameModeMessageHelper.Send (new GameModeMessage(gameModeId, _gameSetup.selectedWorld, _gameSetup.selectedType, gameTypeFlowId, _gameSetup.randomSeed));
            MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.sessionCreated.value = true;
            
            // Invites go out only on the first session. Specific ids get a targeted invite with
            // the default message; otherwise a general invite is sent.
            if (_gameSetup.inviteMode == GameSetupData.InviteMode.INVITER && !_repeatSession)
            {
                if (_gameSetup.inviteIds == null)
                {
                    MonoBehaviourSingleton<NetManager>.instance.Invite();
                }
                else
                {
                    MonoBehaviourSingleton<NetManager>.instance.InviteIds(_gameSetup.inviteIds, LanguageManager.Gets("INVITE_FRIENDS_DEFAULT_MESSAGE"));
                }
            }
            
        	_StartBackgroundSearchTimer(Random.Range(_INITIAL_BACKGROUND_SEARCH_WAIT_TIME_MIN, _INITIAL_BACKGROUND_SEARCH_WAIT_TIME_MAX));
        }
        else
        {
            // A client records its Elo distance from the session's Elo and its bracket, which is
            // rounded down to a multiple of 500: 1730 gives 3.46, then 3, then 1500.
            MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.eloScoreDelta.value = Mathf.Abs(MonoBehaviourSingleton<NetManager>.instance.eloScore - _eloScore);
            MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.eloScoreBracket.value = Mathf.FloorToInt(_eloScore / 500f) * 500;
            MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.sessionJoined.value = true;
        }
        
        // The private flag comes from the actual session, so later branches such as the private
        // countdown skip follow it.
        _gameSetup.privateGame = MonoBehaviourSingleton<NetManager>.instance.inPrivateSession;
    }
    
    private void _HandleDisconnected ()
    {
        MonoBehaviourSingleton<NetManager>.instance.ConsumeMatchmakerError();
        
        // The flags are captured before _Disconnect resets them, because the popup choice below
        // depends on them.
        bool connected = _connected;
        bool connecting = _connecting;
        bool joinFailed = _joinFailed;
        
        _Disconnect();
        
        // Public players search again. Invitees see the host-left popup only if they were
        // connected or connecting and the join didn't fail, since a failed join already showed its
        // own popup. Everyone else returns to the main menu.
        switch (_gameSetup.inviteMode)
        {
            case GameSetupData.InviteMode.NONE:
                _FindMatch (true);
            break;
            case GameSetupData.InviteMode.INVITEE:
                if (!joinFailed)
                {
                    if (connected || connecting)
                    {
                        MessagePopup errorPopup = new MessagePopup (LanguageManager.Gets("POPUP_INVITE_HOST_LEFT_TITLE"), LanguageManager.Gets("POPUP_INVITE_HOST_LEFT_MESSAGE"), true, true);
                        errorPopup.Open();
                    }
                }
                _LeaveState ("MAIN_MENU");
            break;
            default:
                _LeaveState ("MAIN_MENU");
            break;
        }
    }
    
    private void _HandleError ()
    {
        MonoBehaviourSingleton<NetManager>.instance.ConsumeMatchmakerError();
        
        _Disconnect();
        
        // At most one error popup is kept. Closing it returns to the main menu, and while it is
        // open _FindMatch does nothing.
        if (_errorPopup == null)
        {
            _errorPopup = new MessagePopup (LanguageManager.Gets("POPUP_CONNECTION_PROBLEM_TITLE"), LanguageManager.Gets("POPUP_CONNECTION_PROBLEM_MESSAGE"), false, true);
            _errorPopup.close += _HandlePopupClosed;
            _errorPopup.Open();
        }
	}
    
    private void _HandleJoinFailed (string errorCode)
    {
        Debug.Log ("_HandleJoinFailed " + errorCode);
        OnScreenLog.Add ("_HandleJoinFailed " + errorCode);
        
        _joinFailed = true;
        
        // A full room records its stats, including the number of join attempts, for any mode.
        // Other error codes only show popups to invitees, with unknown codes shown as a missing
        // game.
        if (errorCode == "ROOM_FULL")
        {
            _ResetMatchingGameStats();
            MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.levelId.value = _gameSetup.selectedWorld + "_" + _gameSetup.selectedType;
            MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.sessionJoinTryCount.value = _sessionJoinCount;
            MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.sessionFull.value = true;
            
            if (_gameSetup.inviteMode == GameSetupData.InviteMode.INVITEE)
            {
                MessagePopup errorPopup = new MessagePopup (LanguageManager.Gets("POPUP_INVITE_ROOM_FULL_TITLE"), LanguageManager.Gets("POPUP_INVITE_ROOM_FULL_MESSAGE"), true, true);
                errorPopup.Open();
            }
        }
        else if (_gameSetup.inviteMode == GameSetupData.InviteMode.INVITEE)
        {
            switch (errorCode)
            {
                case "GAME_STARTED":
                    MessagePopup errorPopup1 = new MessagePopup (LanguageManager.Gets("POPUP_INVITE_GAME_STARTED_TITLE"), LanguageManager.Gets("POPUP_INVITE_GAME_STARTED_MESSAGE"), true, true);
                    errorPopup1.Open();
                break;
                case "INVALID_USER":
                    MessagePopup errorPopup2 = new MessagePopup (LanguageManager.Gets("POPUP_NOT_SIGNED_IN_TITLE"), LanguageManager.Gets("POPUP_NOT_SIGNED_IN_MESSAGE"), true, true);
                    errorPopup2.Open();
                break;
                case "NET_ERROR":
                    MessagePopup errorPopup3 = new MessagePopup (LanguageManager.Gets("POPUP_CONNECTION_PROBLEM_TITLE"), LanguageManager.Gets("POPUP_CONNECTION_PROBLEM_MESSAGE"), true, true);
                    errorPopup3.Open();
                break;
                default:
                    MessagePopup errorPopup4 = new MessagePopup (LanguageManager.Gets("POPUP_INVITE_GAME_DOESNT_EXIST_TITLE"), LanguageManager.Gets("POPUP_INVITE_GAME_DOESNT_EXIST_MESSAGE"), true, true);
                    errorPopup4.Open();
                break;
            }
        }
    }
    
    private void _HandleNoMatchFound (object data)
    {
        _CreateMatch();
    }
    
    private void _HandleMatchFound (object obj)
    {
        // An existing session, such as a host's during a background search, is dropped before
        // joining the found match.
        AbstractMatchData matchData = (AbstractMatchData) obj;
        if (_connected)
        {
            _Disconnect();
        }
        MonoBehaviourSingleton<NetManager>.instance.Join (matchData);
    }
    
    private void _HandleServerReceivedStateMessage (MessageBase obj)
    {
        // The server authorizes each state message it receives.
        MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper.Authorize();
    }
    
    private void _HandleReceivedStateMessage (MessageBase msg)
    {
        StringMessage stringMsg = (StringMessage)msg;
        string stateName = stringMsg.value;
        // The "GAME" state initializes the game type flow before leaving.
        if (stateName == "GAME")
        {
            _gameSetup.gameTypeFlow.Init ();
        }
        
        _LeaveState (stateName, _gameSetup);
    }
    
    /// <summary>
    /// Applies the host's selection. Quick match keeps the local world, type and mode list; other
    /// flows copy the world and type and rebuild the mode list. The world, seed, flow model and a
    /// new flow controller are then set from the message.
    /// </summary>
    private void _HandleReceivedGameModeMessage (MessageBase msg)
    {
        GameModeMessage gameModeMessage = (GameModeMessage)msg;
        string gameModeId = gameModeMessage.gameModeId;
        string selectedWorld = gameModeMessage.selectedWorld;
        string selectedType = gameModeMessage.selectedType;
        string gameTypeFlowId = gameModeMessage.gameTypeFlowId;
        int randomSeed = gameModeMessage.randomSeed;
        
        GameModeModel gameMode = Singleton<GameTypeAndModeManager>.instance.GetSelectModelById<GameModeModel>(gameModeId);
        _gameSetup.gameMode = gameMode;
        if (gameTypeFlowId != "QUICK_MATCH")
        {
            _gameSetup.selectedType = selectedType;
            _gameSetup.selectedWorld = selectedWorld;
            _gameSetup.gameModes = _gameSetup.gameType.GetGameModesByWorldAndGameModeType(_gameSetup.selectedWorld, selectedType);
        }
        _gameSetup.world = _gameSetup.gameMode.parentWorld;
        _gameSetup.randomSeed = randomSeed;
        _gameSetup.gameTypeFlowModel = Singleton<GameTypeAndModeManager>.instance.GetGameTypeFlowModelById(gameTypeFlowId);
        _gameSetup.gameTypeFlow = _gameSetup.gameTypeFlowModel.factory.CreateController (_gameSetup.gameType.type);
        
        _SwitchBackground();
        _PlayAmbient();
    }
    
    private void _HandleReceivedTimeMessage (MessageBase msg)
    {
        // Only clients apply time messages. A negative time stops the countdown, and any other
        // time restarts it at the host's remaining time.
        if (!NetworkServer.active)
        {
            FloatMessage floatMsg = (FloatMessage)msg;
            float time = floatMsg.value;
			
            if (time < 0)
            {
                _CleanupAutoStartTimer(true);
            }
            else
            {
                _SetAutoStartTimer(time, TimerMode.Forced, true);
            }
        }
    }
    
    protected override void _HandleAction (string action, float value)
    {
        _onlineLobbyComponent.HandleAction(action, value);
        // Per-input actions carry the input id as a suffix. Invite fires only when allowed, and
        // back acts directly while a connection is still pending.
        foreach (string input in _gameSetup.inputs)
        {   
            if (MonoBehaviourSingleton<NetManager>.instance.connected && action == ("INVITE" + input) && value > 0 && _IsInviteAllowed())
            {
                MonoBehaviourSingleton<NetManager>.instance.Invite();
            }
            else if (_connecting && action == (_BACK + input) && value > 0)
            {
                _GoBack();
            }
        }
    }
    
    /// <summary>
    /// Closing the error popup leaves for the main menu.
    /// </summary>
    private void _HandlePopupClosed (BasePopup popup)
    {
        _CleanupErrorPopup();
        _LeaveState ("MAIN_MENU");
    }
    
    private void _HandleBackConfirmed (ConfirmPopup popup)
    {
        // Only confirm and cancel are removed, so the close handler can still clean up the popup.
        _RemoveConfirmPopupListeners();
        _GoBack();
    }
    
    private void _HandleBackCanceled (ConfirmPopup popup)
    {
        _RemoveConfirmPopupListeners();
    }
    
    private void _HandleConfirmPopupClosed (BasePopup popup)
    {
        _CleanupConfirmPopup();
    }
    
	protected override void _HandleUserSignedInOrOut (IUser user)
    {
        // The session is dropped before the base class handles the sign-in change.
        _Disconnect();
        
        base._HandleUserSignedInOrOut(user);
    }
    
    /// <summary>
    /// On a change of value, shows or hides the continue item and passes the value on to the lobby
    /// component.
    /// </summary>
    private void _SetAllowReady (bool value)
    {
        if (__allowReady != value)
        {
            __allowReady = value;
            
            _navigationMenu.GetItem(_CONTINUE).SetActive(value);
            _onlineLobbyComponent.allowReady = value;   
        }
    }
    
    /// <summary>
    /// Compares against the getter. openToNewPlayers changes only while all players have settled;
    /// otherwise _HandleStatusChange brings it into line later.
    /// </summary>
    private void _SetLocked (bool value)
    {
        if (_locked != value)
        {
            __locked = value;
            _onlineLobbyComponent.locked = _locked;
            
            if (_allWaitingOrReady)
            {
                MonoBehaviourSingleton<NetManager>.instance.openToNewPlayers = !_locked;   
            }
            _UpdateBackPrompt();
            _UpdateInvitePrompt();
        }
    }
    
    private bool _GetAllWaitingOrReady ()
    {
        bool allWaitingOrReady = true;
        foreach (NetPlayer player in NetPlayer.players)
        {
            // Players being destroyed are ignored. The loop doesn't stop at the first mismatch, so
            // the result is the same.
            if (!player.destroying && player.status != NetPlayer.ReadyStatus.Waiting && player.status != NetPlayer.ReadyStatus.Ready)
            {
                allWaitingOrReady = false;
            }
        }
        return allWaitingOrReady;
    }
    
    /// <summary>
    /// Min caps the remaining time at the given value, Max raises it to at least that value, and
    /// Forced restarts the countdown.
    /// </summary>
    private enum TimerMode
    {
        Min = 0,
        Max = 1,
        Forced = 2
    }
}
