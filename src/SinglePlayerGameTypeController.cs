/*
 * Sets up a single-player level with two controllers: the local player with their chosen wizard
 * and the enemy with the level's enemy wizard, both using the first selected brick pack. A game
 * end from the mode stores the tower value and flags the game to finish. On a win, finishing
 * completes the level and saves the user. The end popup offers retry, quit to level select, and
 * next; after a loss, next is enabled only if the level is already COMPLETED.
 */
using UnityEngine;

public class SinglePlayerGameTypeController : AbstractGameTypeController {

	private const float _BASK_TIME = 4.5f;
	private string _controllerId;
	private AbstractSinglePlayerGameModeModel _gameModel;
	private IUser _user;
	private EndGamePopup _endGamePopup;

	/********************************
	 * CONSTRUCTOR
	 ********************************/
    public SinglePlayerGameTypeController(GameSetupData gameSetup, string controllerId,	AbstractGameMode gameMode, AbstractSinglePlayerGameModeModel gameModel, IUser user) : base(gameSetup, gameMode, null) {
		
		_controllerId = controllerId;
		_gameMode.gameEnd += _HandleGameEnded;
		_gameMode.gameModeEnd += _HandleGameWon;
		
		// set up the world object spawner strategy
		_SetWorldObjectSpawner(new LocalWorldObjectSpawner());

		// create the spell caster strategy
		_spellCaster = new DefaultSpellCaster();
		
		_gameModel = gameModel;
		_user = user;

	    int enemyWizardId = _gameModel.enemyWizardId;
        PlayerStats playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");
		int wizardId = playerStats.chosenWizardId.value;
		// Slot 0 of 2 is the local player. Slot 1 uses the id NONE, which _CreateGameController
		// turns into the enemy and which signals a loss when it is the first winner.
		_SetupGameController(0, 2, controllerId, wizardId, _gameSetup.selectedBrickPacks[0]);
		_SetupGameController(1, 2, "NONE", enemyWizardId, _gameSetup.selectedBrickPacks[0]);
		
		// The local id is also added to the shared static list of controller ids.
		AbstractGameTypeController.CONTROLLER_IDS.Add(_controllerId);

	    _gameMode.Setup();
	}
    
    public override void Cleanup () {
        _CleanupEndGamePopup();

        if (_gameMode != null) {
            _gameMode.gameEnd -= _HandleGameEnded;
            _gameMode.gameModeEnd -= _HandleGameWon;
        }

        base.Cleanup();
    }

	private void _CleanupEndGamePopup() {
		if(_endGamePopup != null) {
			_endGamePopup.retry -= _HandleRetryLevel;
			_endGamePopup.quit -= _HandleQuitGame;
			_endGamePopup.next -= _HandleNextTrial;

			_endGamePopup.Cleanup();
		}
	}

	/********************************
	 * FixedUpdate
	 ********************************/
    public override void FixedUpdate() {
        base.FixedUpdate();

        if(_gameControllers != null) {
            // Each non-null game controller gets its own FixedUpdate call after the base one.
            foreach(AbstractGameController gameController in _gameControllers.Values) {
                if(gameController != null) {
                    gameController.FixedUpdate();
                }
            }
        }
    }

    /********************************
	 * OVERRIDES
	 ********************************/
    protected override AbstractGameController _CreateGameController (string id) {
        if(id == _controllerId) {
            return new SinglePlayerLocalGameController(id, "SINGLE_PLAYER");
        }else {
            return new EnemyGameController(id);
        }
    }
	
    protected override void _FinishGame() {
        base._FinishGame();

        // A first winner other than NONE means the player won.
        if (_winningControllerIds[0] != "NONE") {
            _gameModel.CompleteLevel();

            if(_user != null) {
                Singleton<SaveDataManager>.instance.SaveUser(_user);
            }
        }
    }
    
    protected override bool _GetAllowRetry () {
        return true;
    }

    protected void _GoToPopup() {
        _actionLayer.action -= _HandleAction;

		bool canGoNext = true;

        // On a win, the level is completed before the popup opens. On a loss, next is allowed only
        // for a level whose progress is already COMPLETED.
        if (_winningControllerIds[0] != "NONE") {  
            _gameModel.CompleteLevel();
        } else {
			canGoNext = _gameModel.progressModel.state.value == "COMPLETED";
			
        }

        _endGamePopup = new EndGamePopup(new string[] {_controllerId}, canGoNext, true, true, false);
        _endGamePopup.quitLabel = "END_GAME_POPUP_QUIT_SINGLE_PLAYER";
        _endGamePopup.retry += _HandleRetryLevel;
        _endGamePopup.quit += _HandleQuitGame;
        _endGamePopup.next += _HandleNextTrial;
        _endGamePopup.Open();
    }

    protected override void _GamesFinished() {
        _GoToPopup();
    }
    
    /// <summary>
    /// Unpauses before handing off to the level select state.
    /// </summary>
    private void _OnSinglePlayerGameQuit() {
		_UnpauseGame();
        _OnGameQuit("SINGLE_PLAYER_LEVEL_SELECT");
    }

    protected override void _HandleAction(string actionId, float value) {
        base._HandleAction(actionId, value);
    }

    protected override void _HandleGameEnded (string id, float towerValue)
    {
        // Keeps only the ended game's tower value; the finish itself happens later, through the
        // _finishGame flag.
        _towerValues = new float[] { towerValue };
        _finishGame = true;
    }

	/// <summary>
	/// Each popup choice detaches and cleans the popup, then exits the game screen with the
	/// matching follow-up action.
	/// </summary>
	private void _HandleRetryLevel() {
		_CleanupEndGamePopup();
		_ExitGameScreen(_RetryGame);
	}
    
    protected override void _HandleQuitGame() {
        _CleanupEndGamePopup();
        _ExitGameScreen(_OnSinglePlayerGameQuit);
    }

    private void _HandleNextTrial() {
		_CleanupEndGamePopup();
        _ExitGameScreen(_OnNext);
    }
}
