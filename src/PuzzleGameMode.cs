/*
 * Multiplayer puzzle mode in which boards stack toward a shared target height, optionally under a
 * time limit. The winners are the boards with an active wizard and the highest brick count. The
 * target height is sent in the network setup after the base data, and the receiver copies it into
 * the shared TARGET_HEIGHT model. Each board's state changes are watched: when every board is
 * finished, or the time condition succeeds, the mode marks itself ended and requests a mode end
 * with the winners. Online, _HandleGameStates ends boards that requested a finish, unless they are
 * already in FINISH, BASK or ROOF.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class PuzzleGameMode : AbstractMultiPlayerGameMode
{
	MultiPlayerPuzzleGameModePlayController _gameModePlayController;
	List<TowerMoveController> _towerMoveControllers;

	protected DataModelFloat _widestTowerModel;
	protected DataModelFloat _targetHeightModel;
	protected DataModelFloat _progressModel;
	protected DataModelFloat _timeModel;
	protected DataModelInt _mostBricksModel;

	const float _ZOOM_AMOUNT = 1.2f;
	const float _REMOVE_BRICK_ABOVE_CAMERA_OFFSET = 4.0f;

	public PuzzleGameMode() : base()
	{
		// A time of -1 means no limit, because _Init adds the time condition only when time is
		// above zero.
		time = -1.0f;
		_allowWizardMoveDownInBask = false;
		_towerMoveControllers = new List<TowerMoveController>();
	}

	public int lives
	{
		private get;
		set;
	}

	/// <summary>
	/// Read in _Init to build the time limit and in _InitStateControllers for the play controller,
	/// so it must be set before those run.
	/// </summary>
	public float time
	{
		private get;
		set;
	}

	/// <summary>
	/// Copied into TARGET_HEIGHT in _Init and used when the gameplay rule is created; on the
	/// receiving side SetSetup overwrites both the field and the model.
	/// </summary>
	public float targetHeight
	{
		private get;
		set;
	}

	public string startSpell
	{
		private get;
		set;
	}

	protected override void _Init()
	{
		base._Init();

		_targetHeightModel = new DataModelFloat(false);
		_targetHeightModel.value = targetHeight;

		_widestTowerModel = new DataModelFloat (false);
		_widestTowerModel.value = 0.0f;

		_mostBricksModel = new DataModelInt (false);
		_mostBricksModel.value = 0;

		_timeModel = new DataModelFloat (false);
		_timeModel.value = 0.0f;

		_progressModel = new DataModelFloat (false);
		_progressModel.value = 0.0f;

		// The limit model is referenced only by the condition. For example, time = 90 makes the
		// condition hold once _timeModel reaches 90 or more.
		DataModelFloat timeLimitModel = new DataModelFloat(false);
		timeLimitModel.value = time;

		if (time > 0.0f) 
		{
			CompareConditionFloat timeCondition = new CompareConditionFloat(_timeModel, timeLimitModel, ComparisonType.GREATER_THAN_OR_EQUAL, ValueDirection.FREE);
            _SetGameModeEndCondition(timeCondition);
		}
	}

	public override void Setup()
	{
		base.Setup();
	}

	protected override void _InitStateControllers()
	{
		base._InitStateControllers();
		// The play controller receives the raw time value, including -1 when there is no limit.
		_gameModePlayController = new MultiPlayerPuzzleGameModePlayController(time, _timeModel, _progressModel, _widestTowerModel, _highestTowerModel, _lowestTowerModel, _dropSpeedController);
		_gameModePlayController.countDownComplete += _HandleCountDownComplete;
		_gameModePlayController.countDownStarted += _HandleCountDownStarted;
		// This explanation controller leads to INTRO instead of COUNTDOWN, and it reuses the
		// controls flag that the base read.
		AddStateController("EXPLANATION", new GameModeExplanationController(_explanationId, _showControls, "INTRO", skipExplanation));
		AddStateController("INTRO", new MultiPlayerPuzzleGameModeIntroController("PUZZLE", skipIntroduction, skipModeTitle));
		AddStateController("COUNTDOWN", new PuzzleGameModeCountdownController());
		AddStateController("PLAY", _gameModePlayController);
	}

	protected override void _Cleanup()
	{
		// Detaches every handler this class attached: both countdown events, and each board's
		// stateChange handler added in _AddGameController.
		if (_gameModePlayController != null)
		{
			_gameModePlayController.countDownComplete -= _HandleCountDownComplete;
			_gameModePlayController.countDownStarted -= _HandleCountDownStarted;
		}
		if(_gameControllers != null)
		{
			foreach(AbstractGameController gameController in _gameControllers)
			{
				gameController.stateChange -= _HandleGameControllerStateChanged;
			}
		}
		if (_towerMoveControllers != null)
		{
			foreach (TowerMoveController control in _towerMoveControllers)
			{
				control.Cleanup();
			}
		}
		base._Cleanup ();
	}

	public override void GetSetup(NetworkWriter writer)
	{
		base.GetSetup(writer);
		// The target height is written after the base data, and SetSetup reads it back in the same
		// order.
		writer.Write(targetHeight);
	}

	public override void SetSetup(NetworkReader reader)
	{
		base.SetSetup(reader);
		targetHeight = reader.ReadSingle();
		// The shared model is updated as well, since _Init has already copied the earlier value
		// into it.
		_targetHeightModel.value = targetHeight;
	}

	public override float ModifyHorizontalMoveLimit(float limit)
	{
		// Widens the horizontal move limit by 20%; for example, a limit of 10 becomes 12.
		return limit * _ZOOM_AMOUNT;
	}

	protected override void _AddGameController(AbstractGameController gameController)
	{
		// Every board added is watched so that its entry into FINISH can end the mode.
		gameController.stateChange += _HandleGameControllerStateChanged;
	}

	protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController)
	{
		base._FillGameModel(gameModel, gameController);
		// TOWER_WIDTH is a new model per board, while WIDEST_TOWER and MOST_BRICKS are the mode's
		// shared models.
		gameModel.AddDataModel("TOWER_WIDTH", new TowerWidthModel());
		gameModel.AddDataModel("WIDEST_TOWER", _widestTowerModel);

		DataModelInt bricksZapped = new DataModelInt(false);
		gameModel.AddDataModel("BRICKS_ZAPPED", bricksZapped);

		gameModel.AddDataModel("MOST_BRICKS", _mostBricksModel);

		// SPELL is added by the base fill, so base._FillGameModel has to run before this lookup.
		var spellModel = gameModel.GetDataModel<DataModelString>("SPELL");
		spellModel.value = startSpell;
		gameModel.AddDataModel("TARGET_HEIGHT", _targetHeightModel);

        var offsetModel = gameModel.GetDataModel<DataModelFloat>("CAMERA_OFFSET");
        TowerMoveController towerMoveController = new TowerMoveController(offsetModel, bricksZapped);
		gameController.Inject(towerMoveController);
		_towerMoveControllers.Add(towerMoveController);
	}

	public override void AddEffectTriggerListeners(AbstractGameController gameController)
	{
		base.AddEffectTriggerListeners(gameController);
		Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_LOST_PUZZLE", gameController);
		Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_LOST_MP_PUZZLE", gameController);
	}

	protected override void _SetCustomGameStateControllers(AbstractGameController gameController)
	{
		Dictionary<string,AbstractStateController> playStateControllers = new Dictionary<string, AbstractStateController>();
		// One finish controller instance serves both the FINISH and WIN_REQUESTED states.
		GameFinishController finishController = new GameFinishController(false, true, true);
		playStateControllers.Add("FINISH", finishController);
		playStateControllers.Add("WIN_REQUESTED", finishController);
		playStateControllers.Add("ROOF", new PuzzleRoofController(true));
		playStateControllers.Add("BASK", new PuzzleGameBaskController());
		playStateControllers.Add("GAME", new PuzzleLocalGamePlayController());
		gameController.customStateControllers = playStateControllers;
	}

	protected override void _CreateHud(GameModel gameModel, AbstractGameController gameController, Rect viewPort)
	{
		AbstractHUD hud = new SurvivalHUD (gameModel, viewPort, gameController.id);
		gameController.SetHud(hud);
	}

	protected override BrickGuide _CreateBrickGuide(GameModel gameModel)
	{
        return new BrickGuide(new Color(1.0f, 0.92156863f, 0.7411765f, 0.8f))
		{
			minBottom = -_floorFactory.height,
			cameraOffsetModel = gameModel.GetDataModel<DataModelFloat>("CAMERA_OFFSET")
		};
	}

	protected override TowerPartRemoveChecker _CreateTowerPartRemoveChecker(GameModel gameModel)
	{
		// Parts are checked using an offset of 4 above the camera.
		return new TowerPartRemoveCheckerPuzzle(_REMOVE_BRICK_ABOVE_CAMERA_OFFSET); 
	}

	protected override AbstractTowerCamera _CreateTowerCamera(GameModel gameModel)
	{
		AbstractTowerCamera camera = new WidthTowerCamera(); 
		return camera;
	}
		
	protected override AbstractGamePlayRule _CreateGamePlayRule()
	{
		// Reads targetHeight when the rule is created, so a later SetSetup does not change an
		// existing rule.
		return new MaximumHeightGamePlayRule(targetHeight);
	}


	protected override string _GetWizardHeightModelName()
	{
		return "TARGET_HEIGHT";
	}

	protected override void _UpdateMatchRankOnEnd(string id, bool natural)
	{
		// The match rank is updated only on ends that are not natural.
		if (!natural) 
		{
			base._UpdateMatchRankOnEnd(id, natural);
		}
	}

	/// <summary>
	/// Only boards with an active wizard count. For example, counts A=5, B=7 and C=7 give winners B
	/// and C, and MOST_BRICKS becomes 7. If no board has an active wizard, the result is empty and
	/// MOST_BRICKS is set to -1.
	/// </summary>
	string[] _GetWinners()
	{
		List<string> winners = new List<string>();
		int highestBrickCount = -1;
		foreach(string id in _gameModels.Keys)
		{
			// Every id in _gameModels needs a matching controller with a wizard.
			AbstractGameController gameController = _GetGameControllerById(id);
			if(!gameController.wizard.active)
			{
				continue;
			}
			GameModel gameModel = _gameModels[id];
			int brickCount = gameModel.GetDataModel<DataModelInt>("BRICK_COUNT").value;
			if(brickCount > highestBrickCount)
			{
				winners.Clear();
				highestBrickCount = brickCount;
				winners.Add(id);
			}
			else if(brickCount == highestBrickCount)
			{
				winners.Add(id);
			}

		}
		_mostBricksModel.value = highestBrickCount;
		return winners.ToArray();
	}

    protected override void _HandleGameStates(Dictionary<AbstractGameController, string> gameStates)
	{
		List<AbstractGameController> gameControllersFinished = new List<AbstractGameController>();
        List<AbstractGameController> gameControllersToEnd = new List<AbstractGameController>();
        foreach (AbstractGameController gameController in gameStates.Keys)
		{
			string state = gameStates[gameController];
			if(state == "FINISH" || state == "WIN_REQUESTED")
			{
				gameControllersFinished.Add(gameController);
			}
            else if(state == "FINISH_REQUESTED")
            {
                gameControllersToEnd.Add(gameController);
            }
		}

        // A board that requested a finish is ended only if its state machine is not already in
        // FINISH, BASK or ROOF; boards in those states are left alone.
        foreach (AbstractGameController gameController in gameControllersToEnd)
        {
            StateMachineController stateMachine = gameController.stateMachine;
            string state = stateMachine.state;
            if(state != "FINISH" && state != "BASK" && state != "ROOF")
            {
                _OnGameEnd(gameController.id, true);
            }
        }

		// The mode ends only when every reported board is in FINISH or WIN_REQUESTED; with 3
		// boards and 2 finished, nothing happens. An empty dictionary also matches, since 0 equals
		// 0, and ends the mode.
		if(gameControllersFinished.Count == gameStates.Count)
		{
			_gameModeEnded = true;
			_OnGameModeEnd(_GetWinners(), false);
		}
	}

	protected override float[] _GetTowerValues(string[] ids)
	{
		// Fills in brick counts, not heights, one per game model in the dictionary's enumeration
		// order.
		float[] towerHeights = new float[_gameModels.Values.Count];
		int index = 0;
		foreach(GameModel gameModel in _gameModels.Values)
		{
			float height = gameModel.GetDataModel<DataModelInt>("BRICK_COUNT").value;
			towerHeights[index] = height;
			index++;
		}	
		return towerHeights;
	}


	protected override void _HandleGameModeEndConditionSuccess(AbstractCondition condition)
	{
		// Every board is queued for an end request before the mode end is requested, and the
		// winners are computed at that moment.
		foreach(AbstractGameController gc in _gameControllers)
		{
		  	_gameControllersToEndRequest.Add(gc.id);
		}
		_gameModeEnded = true;
		_OnGameModeEndRequest(_GetWinners());
	}

	void _HandleCountDownComplete(AbstractGameController gameController)
	{
		// A completed countdown requests an end for that board.
		_OnGameEndRequest(gameController.id);
	}

	void _HandleGameControllerStateChanged(string stateName, string prevStateName)
	{ 
		// Only entering FINISH matters. The loop checks every board's finished flag, including the
		// board that just changed, and requests the mode end only when none are left unfinished.
		if(stateName == "FINISH")
		{
			bool allOthersFinished = true;
			foreach(AbstractGameController gameController in _gameControllers)
			{
				if(gameController.finished){
					continue;
				}
				allOthersFinished = false;
			}
			if(allOthersFinished)
			{
				_gameModeEnded = true;
				_OnGameModeEndRequest(_GetWinners());
			}
		}
	}
}
