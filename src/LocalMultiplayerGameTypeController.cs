/*
 * Runs a local multiplayer match in which each entry of _inputs gets its own LocalGameController,
 * and all of them advance on every physics step. The constructor hooks the game mode's end events,
 * builds the controllers and then calls _gameMode.Setup. _SetupGameTypeFlow gives the flow its
 * setup data and inputs and subscribes to its menu events. Each menu event leaves the game screen
 * through _ExitGameScreen before its follow-up action runs, and Cleanup removes every handler
 * subscribed here.
 */
using DG.Tweening;

public class LocalMultiplayerGameTypeController : AbstractGameTypeController {
	public LocalMultiplayerGameTypeController(GameSetupData gameSetup, AbstractGameMode gameMode, AbstractGameTypeFlowController gameTypeFlow):base(gameSetup, gameMode, gameTypeFlow){
		int[]    wizardIds  = _gameSetup.wizardIds;
		string[] brickPacks = _gameSetup.brickPacks;

		_gameMode.gameEnd     += _HandleGameEnded; 
		_gameMode.gameModeEnd += _HandleGameWon;

		_SetWorldObjectSpawner(new LocalWorldObjectSpawner());
		_spellCaster = new DefaultSpellCaster();

		int playerCount = _inputs.Length;

		// wizardIds and brickPacks are read with the same index as _inputs, so each needs at least
		// as many entries as there are inputs.
		for(int i = 0; i < playerCount; ++i){
			_SetupGameController(i, playerCount, _inputs[i], wizardIds[i], brickPacks[i]);
			CONTROLLER_IDS.Add(_inputs[i]);
		}
		// This runs only after every player's controller has been created.
		_gameMode.Setup();
	}

	public override void Cleanup(){
		if(_gameMode != null){
			_gameMode.gameEnd     -= _HandleGameEnded; 
			_gameMode.gameModeEnd -= _HandleGameWon;
		}

		// This uses the same type check as the subscription in _SetupGameTypeFlow, so only a flow
		// that received these handlers has them removed.
		if(_gameTypeFlow != null && _gameTypeFlow is AbstractMultiplayerGameTypeFlowController){
			AbstractMultiplayerGameTypeFlowController gameTypeFlow = (AbstractMultiplayerGameTypeFlowController)_gameTypeFlow;
			gameTypeFlow.next       -= _HandleNext;
			gameTypeFlow.retry      -= _HandleRetry;
			gameTypeFlow.quit       -= _HandleQuit;
			gameTypeFlow.modeSelect -= _HandleModeSelect;
		}

		base.Cleanup();
	}

	public override void FixedUpdate(){
		base.FixedUpdate();
		
		if(_gameControllers != null){
			foreach(AbstractGameController g in _gameControllers.Values){
				if(g != null){
					g.FixedUpdate();
				}
			}
		}
	}

	protected override void _SetupGameTypeFlow(){
		if(_gameTypeFlow is IGameSetupDataInjecatble){
			((IGameSetupDataInjecatble)_gameTypeFlow).SetGameSetupData(_gameSetup);
		}
		if(_gameTypeFlow is IInputsInjectable){
			((IInputsInjectable)_gameTypeFlow).SetInputs(_inputs);
		}
		if(_gameTypeFlow is AbstractMultiplayerGameTypeFlowController){
			AbstractMultiplayerGameTypeFlowController gameTypeFlow = (AbstractMultiplayerGameTypeFlowController)_gameTypeFlow;
			gameTypeFlow.next       += _HandleNext;
			gameTypeFlow.retry      += _HandleRetry;
			gameTypeFlow.quit       += _HandleQuit;
			gameTypeFlow.modeSelect += _HandleModeSelect;
		}
	}

	protected override AbstractGameController _CreateGameController(string id){
		LocalGameController gameController = new LocalGameController(id, Data.MULTIPLAYER_LOCAL);
		return gameController;
	}

	/// <summary>
	/// Retry is allowed by default when no flow is set.
	/// </summary>
	protected override bool _GetAllowRetry(){
		if(_gameTypeFlow != null){
			return _gameTypeFlow.allowRetry;
		}
		return true;
	}

	/// <summary>
	/// Unpauses first, then quits with "GAME_MODE_SELECT" as the target.
	/// </summary>
	private void _OnLocalMultiplayerQuitGame(){
		_UnpauseGame();
		_OnGameQuit("GAME_MODE_SELECT");
	}

	protected override void _HandleQuitGame(){
		_ExitGameScreen(_OnLocalMultiplayerQuitGame);
	}

	/// <summary>
	/// Mode select reuses the quit-game path, so it also ends on GAME_MODE_SELECT.
	/// </summary>
	private void _HandleModeSelect(){
		_HandleQuitGame();
	}

	private void _HandleRetry(){
		_ExitGameScreen(_OnRetry);
	}

	private void _HandleQuit(){
		_ExitGameScreen(_OnGameQuit);
	}

	private void _HandleNext(){
		_ExitGameScreen(_OnNext);
	}
}
