/*
 * Runs the in-game state for one game session, chosen by GameSetupData. Loading creates a helper
 * GameObject whose UpdateHandler forwards update and fixed-update ticks here, and Enable must
 * already have stored the setup and player stats. The real setup waits one frame: _HandleUpdate
 * calls _OnDelayedStateLoaded on the second tick, which creates the game mode through its factory,
 * builds a game-type controller for the type string and starts it. After that each tick goes to
 * the controller and adds to play time. Controller events map to _LeaveState targets, and Disable
 * unhooks every handler and destroys the helper.
 */
using System;
using UnityEngine;

public class GameStateController : AbstractBricksStateController {
	private AbstractGameTypeController _gameTypeController;
	private GameSetupData _gameSetup;
	private GameObject _updateHelper;
	private UpdateHandler _updateHandler;
	private AbstractGameMode _gameMode;
	private CreditsPopup _creditsPopup;
	private PlayerStats _playerStats;
	private MessagePopup _networkErrorPopup;
	/// <summary>
	/// Set by _HandleNetworkError and cleared only in Enable; while true, update ticks do nothing,
	/// so the delayed setup never runs.
	/// </summary>
	private bool _networkError;
	private int _frameCount;
	/// <summary>
	/// Together with _frameCount this gates the one-time delayed setup; it also keeps update
	/// forwarding and fixed updates off until the controller exists.
	/// </summary>
	private bool _started;

	public GameStateController() {
		_sceneName = "Game";
		// The transition in is started by hand once the controller reports ready, either right
		// after StartGame or later from _HandleUpdate.
		_autoTransitionIn = false;
	}

	/// <summary>
	/// The base version is not called here; _OnDelayedStateLoaded calls it one frame later.
	/// Resetting the counter and flag means each load defers its setup again.
	/// </summary>
	protected override void _OnStateLoaded() {
		_updateHelper = new GameObject();
		_updateHelper.name = "UpdateHelper";
		_updateHandler = _updateHelper.AddComponent<UpdateHandler>();
		_updateHandler.update += _HandleUpdate;
		_updateHandler.fixedUpdate += _HandleFixedUpdate;
		_frameCount = 0;
		_started = false;
	}

	/// <summary>
	/// Runs once per load, on the update tick where _frameCount is 1.
	/// </summary>
	private void _OnDelayedStateLoaded() {
		base._OnStateLoaded();
		if(_gameSetup.gameType.type == "MULTIPLAYER_ONLINE") {
			// From here on, online network errors and disconnects no longer reach
			// _HandleNetworkError in this class.
			MonoBehaviourSingleton<NetManager>.instance.error -= _HandleNetworkError;
			MonoBehaviourSingleton<NetManager>.instance.disconnect -= _HandleNetworkError;
		}
		if(_networkError) {
			return;
		}
		// Subscribed before CreateGameMode, so the handler is in place whenever the factory raises
		// preInit; the handler removes itself.
		_gameSetup.gameMode.gameModeFactory.preInit += _HandleGameModePreInit;
		_gameMode = _gameSetup.gameMode.gameModeFactory.CreateGameMode();
		_gameMode.levelId = _gameSetup.gameMode.id;
		_gameMode.SetGameTypeFlowController(_gameSetup.gameTypeFlow);
		string[] ambientAudio = _gameSetup.gameMode.gameModeFactory.ambientAudio;
		// A null list means no ambient audio. Each listed track starts its own MusicPlayEffect.
		if(ambientAudio != null) {
			foreach(string audio in ambientAudio) {
				new MusicPlayEffect(audio, "AMBIENT", 1f, true, 0f, true).Start();
			}
		}
		// Chooses the controller from the type string. The casts assume the model matches the
		// type, and the single-player types use only the first input.
		if(_gameSetup.gameType.type == "SINGLE_PLAYER") {
			AbstractSinglePlayerGameModeModel singlePlayerModel = (AbstractSinglePlayerGameModeModel) _gameSetup.gameMode;
			_gameTypeController = new SinglePlayerGameTypeController(_gameSetup, _gameSetup.inputs[0], _gameMode, singlePlayerModel, MonoBehaviourSingleton<UserManager>.instance.currentUser);
			_gameTypeController.next += _HandleNextTrial;
		} else if(_gameSetup.gameType.type == "MULTIPLAYER_LOCAL") {
			// Local and online games count a start for this world and mode. They save the user at
			// once, so the count is kept even if the game is abandoned.
			GamePlayStats stats = _playerStats.GetGamePlayStats(_gameSetup.gameMode.parentWorld.type, _gameSetup.gameMode.type);
			stats.localStarted.value++;
			Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
			_gameTypeController = new LocalMultiplayerGameTypeController(_gameSetup, _gameMode, _gameSetup.gameTypeFlow);
			_gameTypeController.next += _HandleNextLocal;
		} else if(_gameSetup.gameType.type == "SINGLE_PLAYER_LEADERBOARD") {
			_playerStats.leaderboardGamesPlayed++;
			Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
			SinglePlayerLeaderboardGameModeModel leaderboardModel = (SinglePlayerLeaderboardGameModeModel) _gameSetup.gameMode;
			_gameTypeController = new SinglePlayerLeaderboardGameTypeController(_gameSetup, _gameSetup.inputs[0], _gameMode, leaderboardModel, MonoBehaviourSingleton<UserManager>.instance.currentUser);
			_gameTypeController.next += _HandleNextLocal;
		} else if(_gameSetup.gameType.type == "MULTIPLAYER_ONLINE") {
			GamePlayStats stats = _playerStats.GetGamePlayStats(_gameSetup.gameMode.parentWorld.type, _gameSetup.gameMode.type);
			stats.onlineStarted.value++;
			Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
			_gameTypeController = new OnlineMultiplayerGameTypeController(_gameSetup, _gameSetup.gameMode, _gameMode, stats, _gameSetup.inviteMode, _gameSetup.gameTypeFlow);
			// Online games go to RELOAD_ONLINE_LEVEL for their next game, single-player trials go
			// to _HandleNextTrial, and the other types reload the level.
			_gameTypeController.next += _HandleNextOnline;
		} else if(_gameSetup.gameType.type == "AUTO_BUILD") {
			_gameTypeController = new AutoBuildGameTypeController(_gameSetup, Settings.debug.autoBuildInstances, _gameMode);
			_gameTypeController.next += _HandleNextLocal;
		}
		// Init runs before the event handlers attach, and StartGame runs after them.
		_gameTypeController.Init();
		_gameTypeController.gameFinish += _HandlegameFinish;
		_gameTypeController.gameQuit += _HandleGameQuit;
		_gameTypeController.retry += _HandleRetryLevel;
		_gameTypeController.cont += _HandleContinue;
		_gameTypeController.StartGame();
		// If the controller is not ready yet, _HandleUpdate starts the transition on the first
		// tick where it is.
		if(_gameTypeController.ready) {
			_StartTransitionIn(0f);
		}
		_started = true;
	}

	/// <summary>
	/// Requires a GameSetupData, or it throws. Network handlers attach here, before the delayed
	/// setup, so an error during the one-frame wait sets _networkError and opens the popup.
	/// </summary>
	public override void Enable(string prevStateName, object data = null) {
		if(data == null) {
			throw new Exception("GameSetupData cannot be null.");
		}
		if(!(data is GameSetupData)) {
			throw new Exception("data should be of type GameSetupData.");
		}
		Cursor.visible = false;
		_gameSetup = (GameSetupData) data;
		// The list is a copy, so later changes to the setup's inputs do not reach
		// ControllerManager.
		MonoBehaviourSingleton<ControllerManager>.instance.usedControllers = new System.Collections.Generic.List<string>(_gameSetup.inputs);
		_networkError = false;
		if(_gameSetup.gameType.type == "MULTIPLAYER_ONLINE") {
			MonoBehaviourSingleton<NetManager>.instance.error += _HandleNetworkError;
			MonoBehaviourSingleton<NetManager>.instance.disconnect += _HandleNetworkError;
		}
		_playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");
		base.Enable(prevStateName, data);
	}

	/// <summary>
	/// Unhooks all three next handlers because the one attached depends on the game type; removing
	/// a delegate that was never added does nothing. Each singleton is checked for existence before
	/// it is used.
	/// </summary>
	public override void Disable(string nextStateName) {
		base.Disable(nextStateName);
		MonoBehaviourSingleton<ControllerManager>.instance.usedControllers = null;
		if(Singleton<SaveDataManager>.exists && MonoBehaviourSingleton<UserManager>.exists) {
			Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
		}
		if(MonoBehaviourSingleton<NetManager>.exists) {
			MonoBehaviourSingleton<NetManager>.instance.error -= _HandleNetworkError;
			MonoBehaviourSingleton<NetManager>.instance.disconnect -= _HandleNetworkError;
		}
		_CleanupNetworkErrorPopup();
		if(_gameTypeController != null) {
			_gameTypeController.gameFinish -= _HandlegameFinish;
			_gameTypeController.gameQuit -= _HandleGameQuit;
			_gameTypeController.retry -= _HandleRetryLevel;
			_gameTypeController.next -= _HandleNextLocal;
			_gameTypeController.next -= _HandleNextTrial;
			_gameTypeController.next -= _HandleNextOnline;
			_gameTypeController.cont -= _HandleContinue;
			_gameTypeController.Cleanup();
			_gameTypeController = null;
		}
		_playerStats = null;
		new MusicStopEffect(null, true).Start();
		if(MonoBehaviourSingleton<AudioManager>.exists) {
			MonoBehaviourSingleton<AudioManager>.instance.StopAllSfx();
		}
		if(MonoBehaviourSingleton<RumbleManager>.exists) {
			MonoBehaviourSingleton<RumbleManager>.instance.StopAllRumble();
		}
		// The preInit handler is removed here as well, in case the factory never raised preInit.
		if(_gameSetup.gameMode != null && _gameSetup.gameMode.gameModeFactory != null) {
			_gameSetup.gameMode.gameModeFactory.preInit -= _HandleGameModePreInit;
		}
		if(_updateHandler != null) {
			_updateHandler.update -= _HandleUpdate;
			_updateHandler.fixedUpdate -= _HandleFixedUpdate;
			// Destroying the helper stops all further update and fixed-update ticks.
			GameObject.Destroy(_updateHelper);
			_updateHelper = null;
		}
		_CleanupCreditsPopup();
	}

	private void _CleanupCreditsPopup() {
		if(_creditsPopup != null) {
			_creditsPopup.close -= _HandleCreditsClosed;
			_creditsPopup.Cleanup();
			_creditsPopup = null;
		}
	}

	private void _CleanupNetworkErrorPopup() {
		if(_networkErrorPopup != null) {
			_networkErrorPopup.close -= _HandleNetworkErrorPopupClose;
			_networkErrorPopup.Cleanup();
			_networkErrorPopup = null;
		}
	}

	/// <summary>
	/// Unlocks each locked world whose medalCost is at most the current user's medal count, and
	/// returns true if any was unlocked. For example, with 12 medals a locked world costing 10
	/// unlocks and one costing 15 stays locked. Every entry is assumed to be a WorldModel.
	/// </summary>
	private bool _UnlockWorlds() {
		bool unlockedAny = false;
		int medalCount = Singleton<GameTypeAndModeManager>.instance.GetMedalCountCurrentUser();
		foreach(SelectModel model in _gameSetup.gameType.worlds) {
			WorldModel world = model as WorldModel;
			if(!world.unlocked && world.medalCost <= medalCount) {
				world.unlocked = true;
				unlockedAny = true;
			}
		}
		return unlockedAny;
	}

	/// <summary>
	/// Matches by id only, scanning the world's game modes in order.
	/// </summary>
	private bool _isGameInWorld(WorldModel world, GameModeModel game) {
		foreach(GameModeModel worldGame in world.gameModes) {
			if(worldGame.id == game.id) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Configures the new mode before it initialises. Intros are skipped on retry, and the mode
	/// title is hidden when the setup says not to show it.
	/// </summary>
	private void _HandleGameModePreInit(AbstractGameMode gameMode) {
		_gameSetup.gameMode.gameModeFactory.preInit -= _HandleGameModePreInit;
		gameMode.skipIntroduction = _gameSetup.retry;
		if(gameMode is AbstractMultiPlayerGameMode) {
			((AbstractMultiPlayerGameMode) gameMode).skipModeTitle = !_gameSetup.showModeTitle;
		}
		gameMode.SetExplanationResource(_gameSetup.gameMode.explanationId);
		gameMode.SetMusicResources(_gameSetup.gameMode.gameModeFactory.musicAudio);
		gameMode.SetBackgroundFactory(_gameSetup.gameMode.menuBackgroundFactory);
		if(_gameSetup.gameMode is MultiplayerGameModeModel) {
			MultiplayerGameModeModel multiplayerModel = _gameSetup.gameMode as MultiplayerGameModeModel;
			// A pending global reset forces the explanation back on and clears this model's shown
			// flag. Otherwise it is skipped if this model already showed it or the flow is a cup
			// match. The model is then marked as shown.
			if(Singleton<ExplanationManager>.instance.resetAllExplanations) {
				gameMode.skipExplanation = false;
				multiplayerModel.explanationShown = false;
			}
			gameMode.skipExplanation = gameMode.skipExplanation || multiplayerModel.explanationShown || _gameSetup.gameTypeFlow is CupMatchFlowController;
			multiplayerModel.explanationShown = true;
		}
		if(_gameSetup.gameMode is SinglePlayerLeaderboardGameModeModel) {
			SinglePlayerLeaderboardGameModeModel leaderboardModel = _gameSetup.gameMode as SinglePlayerLeaderboardGameModeModel;
			if(Singleton<ExplanationManager>.instance.resetAllExplanations) {
				gameMode.skipExplanation = false;
				leaderboardModel.explanationShown = false;
			}
			gameMode.skipExplanation = gameMode.skipExplanation || leaderboardModel.explanationShown;
			leaderboardModel.explanationShown = true;
		}
		if(gameMode is AbstractSinglePlayerGameMode) {
			AbstractSinglePlayerGameMode singlePlayerMode = gameMode as AbstractSinglePlayerGameMode;
			if(Singleton<ExplanationManager>.instance.resetAllExplanations) {
				gameMode.skipExplanation = false;
			}
			// Single-player modes also skip the explanation on a retry.
			singlePlayerMode.skipExplanation = gameMode.skipExplanation || _gameSetup.retry;
		}
		// The reset request is consumed by this one game.
		Singleton<ExplanationManager>.instance.resetAllExplanations = false;
	}

	/// <summary>
	/// A second error or disconnect while the popup is open is ignored. The flag freezes update
	/// ticks before the connection is torn down.
	/// </summary>
	private void _HandleNetworkError() {
		if(_networkErrorPopup != null) {
			return;
		}
		_networkError = true;
		MonoBehaviourSingleton<NetManager>.instance.CleanupObjects();
		MonoBehaviourSingleton<NetManager>.instance.Disconnect();
		_networkErrorPopup = new MessagePopup(LanguageManager.Gets("POPUP_NETWORK_ERROR_TITLE"), LanguageManager.Gets("POPUP_NETWORK_ERROR_MESSAGE"), false, true);
		_networkErrorPopup.close += _HandleNetworkErrorPopupClose;
		_networkErrorPopup.Open();
	}

	private void _HandleNetworkErrorPopupClose(BasePopup popup) {
		_CleanupNetworkErrorPopup();
		MonoBehaviourSingleton<AudioManager>.instance.StopMusic(null);
		// The same setup data goes back to the online lobby.
		_LeaveState("ONLINE_LOBBY", _gameSetup);
	}

	private void _HandleUpdate() {
		if(_networkError) {
			return;
		}
		if(!_started) {
			// Trace: the first tick sees 0 and increments to 1; the second calls
			// _OnDelayedStateLoaded and then increments to 2, by which time _started is true.
			if(_frameCount == 1) {
				_OnDelayedStateLoaded();
			}
			_frameCount++;
		} else {
			if(!_transitionInStarted && _gameTypeController != null && _gameTypeController.ready) {
				_StartTransitionIn(0f);
			}
			if(_playerStats != null) {
				// Adds real frame time in seconds, only after setup.
				_playerStats.timePlayed += Time.deltaTime;
			}
			if(_gameTypeController != null) {
				_gameTypeController.Update();
			}
		}
	}

	private void _HandleFixedUpdate() {
		if(_started && _gameTypeController != null) {
			_gameTypeController.FixedUpdate();
		}
	}

	private void _HandlegameFinish(string[] winningControllerIds, float[] towerValues) {
		_gameSetup.retry = false;
		// A finished game returns to mode select with no setup data.
		_LeaveState("GAME_MODE_SELECT", null);
	}

	private void _HandleGameQuit(string state) {
		_gameSetup.retry = false;
		// A null or empty target falls back to MAIN_MENU. Worlds are unlocked first, and the
		// result is not used.
		if(String.IsNullOrEmpty(state)) {
			state = "MAIN_MENU";
		}
		_UnlockWorlds();
		_LeaveState(state, _gameSetup);
	}

	private void _HandleRetryLevel() {
		// The retry flag makes the reloaded game skip its introduction and, in single player, its
		// explanation.
		_gameSetup.retry = true;
		_LeaveState("RELOAD_LEVEL", _gameSetup);
	}

	private void _HandleNextLocal() {
		_LeaveState("RELOAD_LEVEL", _gameSetup);
	}

	private void _HandleNextOnline() {
		_LeaveState("RELOAD_ONLINE_LEVEL", _gameSetup);
	}

	/// <summary>
	/// If finishing this trial unlocked a world, the player goes to level select. Otherwise the
	/// next mode by id is loaded, with the setup moving to the next world when the mode lies
	/// outside the current one. If that world is missing or locked, the previous mode is restored
	/// and level select opens. When there is no next mode, the credits popup opens instead.
	/// </summary>
	private void _HandleNextTrial() {
		_gameSetup.retry = false;
		if(_UnlockWorlds()) {
			_LeaveState("SINGLE_PLAYER_LEVEL_SELECT", _gameSetup);
		} else {
			WorldModel nextWorld = Singleton<GameTypeAndModeManager>.instance.GetNextGameWorldModelById(_gameSetup.world.id);
			GameModeModel previousGameMode = _gameSetup.gameMode;
			_gameSetup.gameMode = (AbstractSinglePlayerGameModeModel) Singleton<GameTypeAndModeManager>.instance.GetNextGameModeModelById(_gameSetup.gameMode.id);
			if(_gameSetup.gameMode != null) {
				bool inCurrentWorld = _isGameInWorld(_gameSetup.world, _gameSetup.gameMode);
				if(!inCurrentWorld) {
					_gameSetup.world = nextWorld;
				}
				if(inCurrentWorld || nextWorld != null && nextWorld.unlocked) {
					_LeaveState("RELOAD_LEVEL", _gameSetup);
				} else {
					_gameSetup.gameMode = previousGameMode;
					_LeaveState("SINGLE_PLAYER_LEVEL_SELECT", null);
				}
			} else {
				// Closing the credits leads to START through _HandleCreditsClosed.
				_creditsPopup = new CreditsPopup();
				_creditsPopup.close += _HandleCreditsClosed;
				_creditsPopup.Open();
			}
		}
	}

	private void _HandleContinue() {
		_LeaveState("MAIN_MENU", null);
	}

	protected override void _HandleUserSignedInOrOut(IUser user) {
		// The controller is absent before the delayed load or after a network error.
		if(_gameTypeController != null) {
			_gameTypeController.PrepareExitToMainMenu();
		}
		// The popup opens whether or not a controller exists.
		new MessagePopup(LanguageManager.Gets("POPUP_OTHER_USER_SIGNED_IN_TITLE"), LanguageManager.Gets("POPUP_OTHER_USER_SIGNED_IN_MESSAGE"), true, true).Open();
	}

	private void _HandleCreditsClosed(BasePopup creditsPopup) {
		_CleanupCreditsPopup();
		_LeaveState("START", null);
	}
}
