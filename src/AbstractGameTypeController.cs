/*
 * Runs one match of several player boards: a subclass creates each board through
 * _CreateGameController, and _SetupGameController wires it to the game mode, the world object
 * spawner, the spell caster and the optional flow controller. Update drives the boards and the
 * mode each frame, then carries out work that event handlers only flagged: finishing queued
 * boards, sending every board to BASK, and running the handler after an exit fade. Pausing is
 * global through Time.timeScale and is triggered by PAUSE actions, controller disconnects, the
 * Steam overlay and pending device updates. The expected call order is construction, Init,
 * StartGame, then Update and FixedUpdate every frame, and finally Cleanup.
 */
using System;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public abstract class AbstractGameTypeController {

	/// <summary>
	/// Length in seconds of the black-screen fade from transparent to opaque in _ExitGameScreen.
	/// </summary>
	private const float _FADE_OUT_TIME = 0.6f;

	protected string[] _inputs;
	protected GameSetupData _gameSetup;

	protected AbstractGameMode _gameMode;

	/// <summary>
	/// Board ids whose FinishGame is called on the next Update; the list is then cleared, and the
	/// handlers that add ids avoid duplicates.
	/// </summary>
	protected List<string> _gameControllersToEnd = new List<string>();
	protected AbstractGameTypeFlowController _gameTypeFlow;
	protected Dictionary<string, AbstractGameController> _gameControllers;
	/// <summary>
	/// Boards that raised gameFinished; once its count equals _gameControllers.Count,
	/// _GamesFinished runs.
	/// </summary>
	protected List<AbstractGameController> _finishedGameControllers;

	/// <summary>
	/// Set by a roof finish or by _HandleGameFinish; the next Update runs _FinishGame and clears
	/// the flag.
	/// </summary>
	protected bool _finishGame;

	/// <summary>
	/// Static, so all instances share it, and each constructor replaces it with a new empty list.
	/// </summary>
	public static List<string> CONTROLLER_IDS = new List<string>();

	protected AbstractGameController[] _winningControllers;
	protected string[] _winningControllerIds;
	/// <summary>
	/// Tower values and winner ids that are passed to GoToBask and to the gameFinish event.
	/// </summary>
	protected float[] _towerValues;

	protected PauseMenu _pauseMenu;

	private AbstractWorldObjectSpawner _worldObjectSpawner;
	protected AbstractSpellCaster _spellCaster;

	protected InputActionLayer _actionLayer;

	/// <summary>
	/// Cleared by _ExitGameScreen and _DisablePause; while false, _IsPausable returns false.
	/// </summary>
	private bool _pausable;

	private TweenCallback _fadeOutHandler;
	/// <summary>
	/// Set by the tween's completion callback and read in Update, so the fade handler runs on the
	/// frame loop.
	/// </summary>
	private bool _fadeOutComplete;

	private Tweener _fadeOutTween;

	private Callback<GameOverlayActivated_t> _gameOverlayActivated;

	public event Action<string[], float[]> gameFinish;
	public event Action<string> gameQuit;
	public event Action retry;
	public event Action next;
	public event Action cont;

	/// <summary>
	/// Throws when gameSetup.inputs is null or empty. The pause menu's retry option comes from the
	/// virtual _GetAllowRetry, which runs before a subclass constructor body, so an override must
	/// not depend on state that body sets. The Steam overlay callback is created only when
	/// SteamManager is initialised, which is why Cleanup checks it for null.
	/// </summary>
	public AbstractGameTypeController(GameSetupData gameSetup, AbstractGameMode gameMode, AbstractGameTypeFlowController gameTypeFlow = null) {
		CONTROLLER_IDS = new List<string>();
		if (gameSetup.inputs == null || gameSetup.inputs.Length == 0) {
			throw new Exception("You have to supply at least 1 input to start a multiplayergame.");
		}
		_gameSetup = gameSetup;
		_inputs = gameSetup.inputs;
		_gameMode = gameMode;
		_gameMode.gameEndRequest += _HandleGameEndRequest;
		_gameMode.gameModeEndRequest += _HandleGameModeEndRequest;
		_gameTypeFlow = gameTypeFlow;
		_finishGame = false;
		_gameControllers = new Dictionary<string, AbstractGameController>();
		_finishedGameControllers = new List<AbstractGameController>();
		_pauseMenu = new PauseMenu(_GetAllowRetry());
		_pauseMenu.quitGame += _HandleQuitGame;
		_pauseMenu.resumeGame += _HandleResumeGame;
		_pauseMenu.retryGame += _HandleRetryGame;
		_actionLayer = Singleton<InputActionManager>.instance.inputLayer;
		_actionLayer.action += _HandleAction;
		_pausable = true;

		if (SteamManager.Initialized) {
			_gameOverlayActivated = Callback<GameOverlayActivated_t>.Create(_HandleGameOverlayActivated);
		}
	}

	public bool ready { get { return _GetReady(); } }

	/// <summary>
	/// Call after construction so the flow controller receives setup data and inputs before the
	/// match starts.
	/// </summary>
	public void Init() {
		_SetupGameTypeFlow();
	}

	public virtual void Cleanup() {
		// Restored first so that cleaning up a paused match does not leave the game with time
		// stopped.
		Time.timeScale = 1;

		// Killing an active fade keeps _HandleFadeOutComplete from setting the flag after cleanup.
		if (_fadeOutTween != null && _fadeOutTween.IsActive()) {
			_fadeOutTween.Kill();
		}
		_fadeOutTween = null;

		if (_gameControllers != null) {
			foreach (AbstractGameController gameController in _gameControllers.Values) {
				if (gameController != null) {
					gameController.worldObjectRequest -= _HandleWorldObjectRequested;
					gameController.gameFinished -= _HandleGameFinished;
					gameController.stateRequest -= _HandleStateRequested;
					gameController.spellCast -= _HandleSpellCasted;
					gameController.roofFinish -= _HandleRoofFinished;
					gameController.worldObjectRequest -= _HandleWorldObjectRequested;
					gameController.Cleanup();
				}
			}
		}
		if (MonoBehaviourSingleton<ControllerManager>.exists) {
			MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdated -= _HandleDevicesUpdated;
			MonoBehaviourSingleton<ControllerManager>.instance.disconnectPopupClosed -= _HandleDeviceDisconnectPopupClosed;
			MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdatePending -= _HandleDevicesUpdatePending;
		}
		if (_worldObjectSpawner != null) {
			_worldObjectSpawner.worldObjectSpawned -= _HandleWorldObjectSpawned;
		}
		if (_gameMode != null) {
			_gameMode.gameEndRequest -= _HandleGameEndRequest;
			_gameMode.gameModeEndRequest -= _HandleGameModeEndRequest;
			_gameMode.Cleanup();
		}
		if (_spellCaster != null) {
			_spellCaster.Cleanup();
		}
		if (_actionLayer != null) {
			_actionLayer.action -= _HandleAction;
		}
		_CleanupPauseMenu();
		if (_worldObjectSpawner != null) {
			_worldObjectSpawner.Cleanup();
		}
		if (MonoBehaviourSingleton<UserManager>.exists) {
			MonoBehaviourSingleton<UserManager>.instance.controllerDisconnect -= _HandleControllerDisconnected;
		}

		if (_gameOverlayActivated != null) {
			_gameOverlayActivated.Unregister();
		}
	}

	protected virtual void _CleanupPauseMenu() {
		if (_pauseMenu != null) {
			_pauseMenu.quitGame -= _HandleQuitGame;
			_pauseMenu.resumeGame -= _HandleResumeGame;
			_pauseMenu.retryGame -= _HandleRetryGame;
			_pauseMenu.Cleanup();
			_pauseMenu = null;
		}
	}

	//update, can be overridden in subclaases
	public virtual void Update() {
		// If the pause menu is open but pausing is no longer allowed, for example because a board
		// has left GAME, FINISH and FINISH_REQUESTED, the menu is removed and play resumes.
		if (_pauseMenu != null && _pauseMenu.enabled && !_IsPausable()) {
			_CleanupPauseMenu();
			_UnpauseGame();
		}
		if (_gameControllers != null) {
			foreach (AbstractGameController gameController in _gameControllers.Values) {
				if( gameController != null ){
					gameController.Update();
				}
			}
		}
		_gameMode.Update();
		// Queued boards are finished after all boards and the mode have updated; the dictionary
		// lookup throws for an id that is not a board.
		if (_gameControllersToEnd.Count > 0) {
			
			foreach (string gameControllerToEnd in _gameControllersToEnd) {
				AbstractGameController gameController = _gameControllers[gameControllerToEnd];
				gameController.FinishGame();
			}
			_gameControllersToEnd.Clear();
		}
		
		if( _finishGame ){
			_FinishGame();
			_finishGame = false;
		}
		
		// The flag is cleared before anything else, so each fade is handled once: the flow
		// controller is told first, then the stored handler runs, or _EndScreen runs when there is
		// none.
		if (_fadeOutComplete) {
			_fadeOutComplete = false;
			if (_gameTypeFlow != null) {
				_gameTypeFlow.FadeOutComplete();
			}
			if (_fadeOutHandler != null) {
				_fadeOutHandler();
			}else{
				_EndScreen();
			}
		}
	}

	public virtual void FixedUpdate() {}

	/// <summary>
	/// Device and user events are subscribed here, not in the constructor; Cleanup checks that each
	/// singleton exists before unsubscribing. The mode starts in _GetStartState, which is
	/// EXPLANATION unless a subclass overrides it.
	/// </summary>
	public virtual void StartGame() {
		//start controllers for controll polling, and incoming states (win/lose)
		MonoBehaviourSingleton<UserManager>.instance.controllerDisconnect += _HandleControllerDisconnected;
		MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdated += _HandleDevicesUpdated;
		MonoBehaviourSingleton<ControllerManager>.instance.disconnectPopupClosed += _HandleDeviceDisconnectPopupClosed;
		MonoBehaviourSingleton<ControllerManager>.instance.devicesUpdatePending += _HandleDevicesUpdatePending;
		_gameMode.Start(_GetStartState());
	}

	public virtual void PrepareExitToMainMenu() {
		// Passes MAIN_MENU as the state, whereas _QuitGame raises gameQuit with an empty string.
		_OnGameQuit("MAIN_MENU");
	}

	/// <summary>
	/// Setup data and inputs are injected only if the flow controller implements the matching
	/// interface.
	/// </summary>
	protected virtual void _SetupGameTypeFlow() {
		if (_gameTypeFlow is IGameSetupDataInjecatble) {
			(_gameTypeFlow as IGameSetupDataInjecatble).SetGameSetupData(_gameSetup);
		}
		if (_gameTypeFlow is IInputsInjectable) {
			(_gameTypeFlow as IInputsInjectable).SetInputs(_inputs);
		}
	}

	/// <summary>
	/// Subclasses must override this; the base version always throws.
	/// </summary>
	protected virtual AbstractGameController _CreateGameController(string id){
		throw new Exception("_CreateGameController should be implemented in subclass");
	}

	/// <summary>
	/// Requires _worldObjectSpawner and _spellCaster to be set already, since both are used here. A
	/// repeated id throws in Dictionary.Add. The move limit comes from the view width: a width of
	/// 10.6 floors to 10, and 10 / 2 - 1 gives 4, which the mode may then change. Board index 0
	/// gets the layer named Tower1.
	/// </summary>
	protected virtual AbstractGameController _SetupGameController(int gameIndex, int gameCount, string id, int wizardId , string brickPack) {
		GamePositionStruct gamePosition = _GetGamePosition( gameIndex, gameCount );

		AbstractGameController gameController = _CreateGameController( id );

		_worldObjectSpawner.AddTarget(id);

		GameSetupModel gameSetup = new GameSetupModel();
		gameSetup.brickHorizontalMoveLimit = _gameMode.ModifyHorizontalMoveLimit( Mathf.Floor(gamePosition.gameViewWidth) / 2 - 1);

		_gameMode.AddGameController( gameController, gamePosition.viewPort, gameCount );
		// The setup model is locked after the mode has had its chance to adjust it and before the
		// board receives it in Init.
		gameSetup.Lock();
		_gameControllers.Add(id, gameController);
		// worldObjectRequest is hooked before Init, so any request the board raises during Init
		// already reaches the spawner. The remaining events are hooked after Init.
		gameController.worldObjectRequest += _HandleWorldObjectRequested;
		gameController.Init(gameSetup, gamePosition.gamePosition, gamePosition.viewPort, LayerMask.NameToLayer("Tower"+(gameIndex+1)), gameIndex, wizardId , brickPack, _gameMode.levelId, gameCount);
		_gameMode.AddEffectTriggerListeners( gameController );
		_gameMode.OnPostInit(gameController);
		_spellCaster.AddGameController(gameController);
		
		gameController.gameFinished += _HandleGameFinished;
		gameController.stateRequest += _HandleStateRequested;
		gameController.spellCast += _HandleSpellCasted;
		if (_gameTypeFlow != null) {
			_gameTypeFlow.SetGameController(gameController);
		}
		return gameController;
	}

	private GamePositionStruct _GetGamePosition(int gameIndex, int gameCount) {
		return _gameMode.GetGamePosition(gameIndex, gameCount);
	}

	/// <summary>
	/// Must be called before the first _SetupGameController. It registers every resource name known
	/// to ResourceManager with the spawner.
	/// </summary>
	protected void _SetWorldObjectSpawner(AbstractWorldObjectSpawner worldObjectSpawner) {
		_worldObjectSpawner = worldObjectSpawner;
		foreach (string resourceName in Singleton<ResourceManager>.instance.resourceNames ) {
			_worldObjectSpawner.AddResource( resourceName );
		}
		_worldObjectSpawner.worldObjectSpawned += _HandleWorldObjectSpawned;
	}

	protected virtual void _FinishGame() {
		foreach (AbstractGameController gameController in _gameControllers.Values) {
			gameController.GoToBask(_towerValues, _winningControllerIds);
		}
	}

	/// <summary>
	/// Disables pausing for the rest of the match and puts a transparent BLACK_SCREEN under UI
	/// HUD/Container. SetUpdate(true) runs the tween on unscaled time, so the fade still completes
	/// when Time.timeScale is 0. The given handler is stored and later called from Update.
	/// </summary>
	protected void _ExitGameScreen(TweenCallback fadeOutHandler = null) {
		_pausable = false;
		GameObject parent = GameObject.Find("UI HUD/Container");
		GameObject blackScreen = Singleton<ResourceManager>.instance.InstantiateByName("BLACK_SCREEN", Vector3.zero, parent);
		Image image = blackScreen.GetComponent<Image>();
		image.color = Color.clear;
		_fadeOutComplete = false;
		_fadeOutHandler = fadeOutHandler;
		_fadeOutTween = image.DOFade(1F, _FADE_OUT_TIME)
			.OnComplete(_HandleFadeOutComplete)
			.SetUpdate( true );
	}

	protected virtual string _GetStartState() {
		return "EXPLANATION";
	}

	protected void _RetryGame() {
		_UnpauseGame();
		_OnRetry();
	}

	protected void _QuitGame() {
		_UnpauseGame();
		GameStats gameStats = MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats;
		gameStats.gameQuit.value = true;
		_OnGameQuit();
	}

	protected void _Continue() {
		_UnpauseGame();
		_OnContinue();
	}

	/// <summary>
	/// The menu is shown only when useMenu is true and a menu exists. Its action layers are the
	/// board ids plus KEYBOARD, so the keyboard can also drive it. Every board is paused and time
	/// is stopped.
	/// </summary>
	protected virtual void _PauseGame(string controllerId, bool useMenu = true) {
		if (useMenu && _pauseMenu != null) {
			List<string> actionLayerIds = new List<string>(_gameControllers.Keys);
			if (!actionLayerIds.Contains("KEYBOARD")) {
				actionLayerIds.Add("KEYBOARD");
			}
			_pauseMenu.Enable(controllerId, actionLayerIds);
		}
		if (_gameControllers != null) {
			foreach (AbstractGameController gameController in _gameControllers.Values) {
				if( gameController != null ){
					gameController.Pause();
				}
			}
		}
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Has no effect while the pause menu is open, so a device popup closing does not resume a game
	/// that is paused behind the menu.
	/// </summary>
	protected void _UnpauseGame() {
		// only resume game if no pause menu is open
		if (_pauseMenu == null || !_pauseMenu.enabled) {
			Time.timeScale = 1;
			if (_gameControllers != null) {
				foreach (AbstractGameController gameController in _gameControllers.Values) {
					gameController.Resume();
				}
			}
		}
	}

	/// <summary>
	/// Any board outside GAME, FINISH and FINISH_REQUESTED blocks pausing, for example one board
	/// still in EXPLANATION. The mode must also be in PLAY and _pausable must be true.
	/// </summary>
	private bool _IsPausable() {
		foreach (AbstractGameController controller in _gameControllers.Values) {
			if (controller.stateMachine.state != "GAME" && controller.stateMachine.state != "FINISH" && controller.stateMachine.state != "FINISH_REQUESTED") {
				return false;
			}
		}
		return _gameMode.stateMachine.state == "PLAY" && _pausable;
	}

	protected void _DisablePause()
	{
		_pausable = false;
		_CleanupPauseMenu();
	}

	protected virtual void _GamesFinished() {
		if (_gameTypeFlow != null) {
			// The flow controller receives a new list of the boards, not the dictionary itself.
			_gameTypeFlow.ShowEndFlow( new List<AbstractGameController>(_gameControllers.Values) );
		}
	}
	
	protected virtual void _EndScreen(){
		// Resumes first, unless the pause menu is open, so gameFinish listeners run with time
		// flowing.
		_UnpauseGame();

		_OnGameFinish();
	}

	protected void _OnGameFinish() {
		if (gameFinish != null) {
			gameFinish(_winningControllerIds, _towerValues);
		}
	}

	protected void _OnGameQuit() {
		_OnGameQuit(String.Empty);
	}

	protected void _OnGameQuit(string state) {
		if (gameQuit != null) {
			gameQuit(state);
		}
	}

	protected void _OnRetry() {
		if (retry != null) {
			retry();
		}
	}

	protected void _OnNext() {
		if (next != null) {
			next();
		}
	}

	protected void _OnContinue() {
		if (cont != null) {
			cont();
		}
	}

	protected virtual bool _GetAllowRetry() {
		return false;
	}

	private void _HandleFadeOutComplete() {
		_fadeOutComplete = true;
	}

	/// <summary>
	/// Unsubscribing counts each board only once. With three boards, the third finish triggers
	/// _GamesFinished.
	/// </summary>
	private void _HandleGameFinished(AbstractGameController gameController) {
		gameController.gameFinished -= _HandleGameFinished;
		_finishedGameControllers.Add(gameController);
		if (_finishedGameControllers.Count == _gameControllers.Count) {
			_GamesFinished();
		}
	}

	protected virtual void _HandleResumeGame() {
		_UnpauseGame();
	}

	private void _HandleRetryGame() {
		// Volume is set back to full before the fade, which then calls _RetryGame.
		AudioListener.volume = 1;
		_ExitGameScreen(_RetryGame);
	}
	
	protected virtual void _HandleQuitGame() {
		new MusicStopEffect(null, true).Start();
		_ExitGameScreen(_QuitGame);
	}

	/// <summary>
	/// Looks up each winner id, which throws for an unknown id, hooks roofFinish, marks a Wizard as
	/// winner and sends the board to the roof. In PuzzleGameMode the other boards also go to the
	/// roof with false. Unfinished non-winners are queued for Update to finish, and match ranks are
	/// written and locked. Example: ids {A} with boards A and B both unfinished sends A to the roof
	/// and queues B.
	/// </summary>
	protected virtual void _HandleGameWon(string[] ids, float[] towerValues , List<MatchRankData> matchRanks, bool defaultWin) {
		_winningControllerIds = ids;
		_winningControllers = new AbstractGameController[ids.Length];
		_towerValues = towerValues;
		for (int i = 0; i < ids.Length; i++) {
			_winningControllers[i] = _gameControllers[ids[i]];
			_winningControllers[i].roofFinish += _HandleRoofFinished;
			if (_winningControllers[i].wizard is Wizard) {
				(_winningControllers[i].wizard as Wizard).SetWinner();
			}
			_winningControllers[i].GoToRoof(defaultWin, ids.Length, true);
		}
		if (_gameMode is PuzzleGameMode) {
			//set all others anyway to roof!
			foreach (AbstractGameController gameController in _gameControllers.Values) {
				bool isWinningController = false;
				foreach (string winningControllerId in ids) {
					if (winningControllerId == gameController.id) {
						isWinningController = true;
						break;
					}
				}
				if (!isWinningController) {
					gameController.roofFinish += _HandleRoofFinished;
					gameController.GoToRoof(defaultWin, ids.Length, false);
				}
			}
		}
		//add controllers that are not finished yet to be ended!
		foreach (AbstractGameController gameController in _gameControllers.Values) {
			if (!gameController.finished) {
				bool isWinningController = false;
				foreach (string winningControllerId in ids) {
					if (gameController.id == winningControllerId) {
						isWinningController = true;
						break;
					}
				}
				if (!isWinningController && !_gameControllersToEnd.Contains(gameController.id)) {
					_gameControllersToEnd.Add(gameController.id);
				}
			}
		}
		// Each rank is written into the board's MATCH_RANK model and then locked.
		foreach (MatchRankData matchRank in matchRanks) {
			DataModelInt rankModel = _gameControllers[matchRank.id].gameModel.GetDataModel<DataModelInt>("MATCH_RANK");
			rankModel.value = matchRank.rank;
			rankModel.locked = true;
		}
	}

	protected void _HandleWorldObjectRequested(AbstractGameController gameController, WorldObject worldObject, string resourceName, Vector3 position, int layer, int colliderLayer, Vector3 scale) {
		_worldObjectSpawner.SpawnGameObjectForWorldObject(worldObject, resourceName, gameController.id, position, layer, colliderLayer, scale);
	}

	protected void _HandleWorldObjectSpawned(GameObject go, string resourceName, string targetId) {
		_gameControllers[targetId].SetSpawnedWorldObject(go, resourceName);
	}

	protected void _HandleSpellCasted(AbstractGameController gameController, string spellName) {
		_spellCaster.CastSpell(gameController, spellName);
	}

	private void _HandleRoofFinished(AbstractGameController gameController) {
		// Each board unsubscribes itself, so a board triggers this at most once.
		gameController.roofFinish -= _HandleRoofFinished;
		_finishGame = true;
	}

	protected virtual void _HandleGameEnded(string id, float towerValue) {
		// Queues the board for FinishGame on the next Update, without duplicates.
		if (!_gameControllersToEnd.Contains(id)) {
			_gameControllersToEnd.Add(id);
		}
	}

	/// <summary>
	/// Marks a single winning board and lets the next Update send every board to BASK.
	/// </summary>
	protected virtual void _HandleGameFinish(AbstractGameController gameController, float[] towerValues) {
		_towerValues = towerValues;
		_winningControllers = new AbstractGameController[]{gameController};
		_winningControllerIds = new string[]{gameController.id};
		_finishGame = true;
	}

	protected virtual void _HandleGameModeEndRequest(string[] ids, float[] towerValues) {
		// The mode gets PreGameModeEnd before GameModeEnd.
		_gameMode.PreGameModeEnd();
		_gameMode.GameModeEnd(ids, towerValues);
	}

	protected virtual void _HandleGameEndRequest(string id, float towerValue) {
		// The lookup throws if the id is not a board; the end request is then passed to the game
		// mode.
		float timestamp = _gameControllers[id].GetCurrentStateTimestamp();
		string states = id + " notified us of game end at " + timestamp + "; status for all gamecontrollers: ";
		foreach (AbstractGameController gameController in _gameControllers.Values) {
			states += "\n" + gameController.id + ": " + gameController.GetStateAtTime(timestamp);
		}

		_gameMode.GameEnd(id, towerValue, true);
	}

	/// <summary>
	/// A local board sent to BASK writes the outcome into its player's stats first, as the online
	/// controller does when a bask message arrives.
	/// </summary>
	protected virtual void _HandleStateRequested(AbstractGameController gameController, string state, object data = null) {
		// Only BASK on a local board casts data to BaskStateData, so that pair requires such data;
		// every other case passes data to the state machine unchanged.
		if (state == "BASK" && gameController is LocalGameController) {
			((LocalGameController)gameController).UpdateStats(((BaskStateData)data).towerValues, ((BaskStateData)data).winningControllerIds);
		}
		gameController.stateMachine.ChangeState(state, data);
	}

	/// <summary>
	/// Pause actions are named PAUSE followed by a layer id, for example PAUSEKEYBOARD, or PAUSEAI
	/// 0 for a board with id AI 0. The value must be above 0 and pausing must be allowed.
	/// </summary>
	protected virtual void _HandleAction(string actionId, float value) {
		List<string> actionLayerIds = new List<string>(_gameControllers.Keys);
		if (!actionLayerIds.Contains("KEYBOARD")) {
			actionLayerIds.Add("KEYBOARD");
		}
		foreach (string actionLayerId in actionLayerIds) {
			if (actionId == "PAUSE" + actionLayerId && value > 0 && _IsPausable()) {
				_PauseGame(actionLayerId);
			}
		}
	}

	protected void _HandleControllerDisconnected() {
		if (_IsPausable()) {
			// A controller disconnect pauses with the menu.
			_PauseGame(null, true);
		}
	}

	private void _HandleGameOverlayActivated(GameOverlayActivated_t param) {
		// Pauses only when the Steam overlay opens, not when it closes.
		if (Convert.ToBoolean(param.m_bActive) && _IsPausable()) {
			_PauseGame(null, true);
		}
	}

	private void _HandleDevicesUpdated(bool controllersDisconnected) {
		// Resumes only when no controller was reported disconnected.
		if (!controllersDisconnected) {
			_UnpauseGame();
		}
	}

	private void _HandleDeviceDisconnectPopupClosed() {
		_UnpauseGame();
	}

	private void _HandleDevicesUpdatePending() {
		if (_IsPausable()) {
			// A pending device update pauses without opening the menu.
			_PauseGame(null, false);
		}
	}

	/// <summary>
	/// Subclasses override this to make ready wait for their setup; the base always reports ready.
	/// </summary>
	protected virtual bool _GetReady() {
		return true;
	}
}
