/*
 * Builds a race level. _Init loads the time limit into the inherited time-left model and creates
 * one target-height model shared by every board, and the PLAY controller reads both. The play
 * controller reports either countDownComplete, which names the given board as winner, or fail,
 * which ends the first board's game and names "NONE". targetHeight and time are read in _Init, so
 * they need their values first.
 */
using UnityEngine;

/// <summary>
/// Race trial: build to the target height before the time runs out. Holding the height through
/// the countdown wins the level; running out of time lets the enemy wizard ("NONE") win.
/// </summary>
public class SinglePlayerRaceGameMode : AbstractSinglePlayerGameMode
{
	public float targetHeight;
	public float time;

	private DataModelFloat _targetHeightModel;
	private SinglePlayerRaceGameModePlayController _gameModePlayController;

	public SinglePlayerRaceGameMode() : base()
	{
	}

	protected override void _Init()
	{
		base._Init();
		// _timeLeftModel comes from the base class, so base._Init must run before this line.
		_timeLeftModel.value = time;
		_targetHeightModel = new DataModelFloat(false);
		_targetHeightModel.value = targetHeight;
	}

	protected override void _InitStateControllers()
	{
		base._InitStateControllers();
		// The intro and play controllers rely on _targetHeightModel, which is created in _Init.
		AddStateController("INTRO", new SinglePlayerRaceGameModeIntroController(_targetHeightModel, skipIntroduction));
		AddStateController("COUNTDOWN", new RaceGameModeCountDownController(_musicResources));
		_gameModePlayController = new SinglePlayerRaceGameModePlayController(_highestTowerModel, _lowestTowerModel, _timeModel, _timeLeftModel, _targetHeightModel);
		_gameModePlayController.countDownComplete += _HandleCountDownCompleted;
		_gameModePlayController.fail += _HandleFail;
		AddStateController("PLAY", _gameModePlayController);
	}

	protected override void _Cleanup()
	{
		base._Cleanup();
		if (_gameModePlayController != null)
		{
			_gameModePlayController.countDownComplete -= _HandleCountDownCompleted;
			// Both handlers are removed together, and the null check covers cleanup that runs
			// before the state controllers were made.
			_gameModePlayController.fail -= _HandleFail;
		}
	}

	protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController)
	{
		base._FillGameModel(gameModel, gameController);
		// The same model instance is added to every board.
		gameModel.AddDataModel("TARGET_HEIGHT", _targetHeightModel);
	}

	protected override void _CreateHud(GameModel gameModel, AbstractGameController gameController, Rect viewPort)
	{
		gameController.SetHud(new SinglePlayerRaceHUD(gameModel, viewPort));
	}

	protected override void _HandleCountDownCompleted(AbstractGameController gameController)
	{
		_gameModeEnded = true;
		_OnGameModeEndRequest(new string[] { gameController.id });
	}

	private void _HandleFail()
	{
		_gameModeEnded = true;
		// Uses the first game controller as the player's board, because the fail event carries no
		// board.
		_OnGameEndRequest(_gameControllers[0].id);
		_OnGameModeEndRequest(new string[] { "NONE" });
	}
}
