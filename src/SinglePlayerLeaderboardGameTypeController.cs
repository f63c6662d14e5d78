/*
 * Runs an endless single-player game tied to a group of leaderboards looked up by the model's id.
 * The first leaderboard's score becomes the endless mode's high score. When the game finishes, the
 * final score is registered on every leaderboard in the group for the current user, if there is
 * one. A single controller uses the player's chosen wizard and brick pack, and the end popup
 * offers only retry and quit, where quit leads to the leaderboard state.
 */
using UnityEngine;
using System.Collections.Generic;

public class SinglePlayerLeaderboardGameTypeController : AbstractGameTypeController {

	/********************************
	 * FIELDS
	 ********************************/
	private IUser _user;
	private float _currentScore;
    private EndGamePopup _winGamePopup;
    private List<Leaderboard> _leaderBoards;
    private string _controllerId;
    private AbstractEndlessGameMode _endlessGameMode;
    
    /********************************
	 * CONSTRUCTOR
	 ********************************/
    public SinglePlayerLeaderboardGameTypeController(
        GameSetupData gameSetup,
        string controllerId, 
        AbstractGameMode gameMode,
        SinglePlayerLeaderboardGameModeModel gameModel,
        IUser user
    ) : base(gameSetup, gameMode, null) {
        // The group must contain at least one leaderboard, because entry 0 supplies the high
        // score.
        _leaderBoards = Singleton<LeaderboardManager>.instance.GetLeaderboardsGroup(gameModel.id);

        _gameMode.gameEnd += _HandleGameEnded;
        _gameMode.gameModeEnd += _HandleGameWon;

        // set up the world object spawner strategy
        _SetWorldObjectSpawner(new LocalWorldObjectSpawner());

        // create the spell caster strategy
        _spellCaster = new DefaultSpellCaster();

        _user = user;

        // The supplied mode must be an AbstractEndlessGameMode; any other mode makes this cast
        // throw InvalidCastException.
        _endlessGameMode = (AbstractEndlessGameMode)_gameMode;
        _endlessGameMode.SetHighscore(_leaderBoards[0].score);

        _controllerId = controllerId;

        PlayerStats playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");
        // Slot 0 of a single slot.
        _SetupGameController(0, 1, controllerId, playerStats.chosenWizardId.value, playerStats.chosenBrickPackId.value);
        _gameMode.Setup();
    }
    
    public override void Cleanup () {
        _CleanupWinPopup();

        if (_gameMode != null) {
            _gameMode.gameEnd -= _HandleGameEnded;
            _gameMode.gameModeEnd -= _HandleGameWon;
        }

        base.Cleanup();
    }

    private void _CleanupWinPopup() {
        if(_winGamePopup != null) {
            _winGamePopup.retry -= _HandleRetryLevel;
            _winGamePopup.quit -= _HandleQuit;
            _winGamePopup.Cleanup();
            // Nulling the field turns a later cleanup call, such as from Cleanup after a popup
            // handler, into a no-op.
            _winGamePopup = null;
        }
    }

    public override void FixedUpdate() {
        base.FixedUpdate();

        if(_gameControllers != null) {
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
        return new SinglePlayerLocalGameController(id, "SINGLE_PLAYER_LEADERBOARD");
    }
    
    protected override void _FinishGame() {
        base._FinishGame();

        // The score is read after the base finish step and is kept in _currentScore.
        _currentScore = _endlessGameMode.GetScore();

        if(_user != null) {
            foreach(Leaderboard leaderBoard in _leaderBoards) {
                leaderBoard.RegisterScore(_user, _currentScore);
            }
        }
    }

    protected override bool _GetAllowRetry () {
        return true;
    }
    
    protected override string _GetStartState () {
        return "INTRO";
    }

    protected override void _HandleGameEnded (string id, float towerValue) {
        _towerValues = new float[] { towerValue };
        _finishGame = true;
    }

    protected override void _GamesFinished() {
        // Next is disabled, so only retry and quit are wired to handlers.
        _winGamePopup = new EndGamePopup(new string[] {_controllerId}, false, true, true, false);
        _winGamePopup.quitLabel = "END_GAME_POPUP_QUIT_LEADERBOARD";
        _winGamePopup.retry += _HandleRetryLevel;
        _winGamePopup.quit += _HandleQuit;
        _winGamePopup.Open();
    }

    private void _OnLeaderboardQuitGame() {
        _OnGameQuit("LEADERBOARD");
    }
    
    private void _HandleRetryLevel() {
        _CleanupWinPopup();
        _ExitGameScreen(_OnRetry);
    }

    private void _HandleQuit() {
        _CleanupWinPopup();
        _ExitGameScreen(_OnLeaderboardQuitGame);
    }

    protected override void _HandleQuitGame() {
        // Resets the time scale to 1 before exiting; the popup quit path does not do this.
        Time.timeScale = 1;
        _ExitGameScreen(_OnLeaderboardQuitGame);
    }
}
