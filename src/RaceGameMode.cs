using UnityEngine;

/// <summary>
/// Multiplayer race: the first board whose tower holds the target height through the countdown
/// wins. After a delay the target height starts to sink.
/// </summary>
public class RaceGameMode : AbstractMultiPlayerGameMode
{
	public float targetHeight;
	public float targetHeightDecreaseDelay;
	public float targetHeightDecreaseSpeed;

	private DataModelFloat _targetHeightModel;
	private DataModelFloat _winningPlayerXPosModel;
	private MultiPlayerRaceGameModePlayController _gameModePlayController;

	public RaceGameMode() : base()
	{
	}

	protected override void _Init()
	{
		base._Init();
		_targetHeightModel = new DataModelFloat(false);
		_targetHeightModel.value = targetHeight;
		_winningPlayerXPosModel = new DataModelFloat(false);
	}

	/// <summary>
	/// The explanation is registered again to lead into INTRO instead of COUNTDOWN.
	/// </summary>
	protected override void _InitStateControllers()
	{
		base._InitStateControllers();
		AddStateController("EXPLANATION", new GameModeExplanationController(_explanationId, _showControls, "INTRO", skipExplanation));
		AddStateController("INTRO", new MultiPlayerRaceGameModeIntroController(_targetHeightModel, "RACE", skipIntroduction, skipModeTitle));
		AddStateController("COUNTDOWN", new RaceGameModeCountDownController(_musicResources));
		_gameModePlayController = new MultiPlayerRaceGameModePlayController(_winningPlayerXPosModel, _highestTowerModel, _lowestTowerModel, _dropSpeedController,
			_targetHeightModel, targetHeightDecreaseDelay, targetHeightDecreaseSpeed);
		_gameModePlayController.countDownComplete += _HandleCountDownComplete;
		_gameModePlayController.countDownStarted += _HandleCountDownStarted;
		_gameModePlayController.countDownAborted += _HandleCountDownAborted;
		AddStateController("PLAY", _gameModePlayController);
	}

	protected override void _Cleanup()
	{
		if (_gameModePlayController != null)
		{
			_gameModePlayController.countDownComplete -= _HandleCountDownComplete;
			_gameModePlayController.countDownStarted -= _HandleCountDownStarted;
			_gameModePlayController.countDownAborted -= _HandleCountDownAborted;
		}
		base._Cleanup();
	}

	protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController)
	{
		base._FillGameModel(gameModel, gameController);
		gameModel.AddDataModel("TARGET_HEIGHT", _targetHeightModel);
		gameModel.AddDataModel("RANK", new DataModelInt());
		gameModel.AddDataModel("WINNING_X_POS", _winningPlayerXPosModel);
	}

	protected override void _CreateHud(GameModel gameModel, AbstractGameController gameController, Rect viewPort)
	{
		gameController.SetHud(new RaceHUD(gameModel, viewPort, gameController.id));
	}

	/// <summary>
	/// The board that held the target through its countdown wins the race.
	/// </summary>
	private void _HandleCountDownComplete(AbstractGameController gameController)
	{
		_gameModeEnded = true;
		_OnGameModeEndRequest(new string[] { gameController.id });
	}
}
