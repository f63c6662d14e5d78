/*
 * Endless single-board puzzle mode. The score is the first board's brick count, and play is
 * bounded by a maximum-height rule at a fixed initial height, which also seeds the shared
 * target-height model. Each board's model gets counters for bricks zapped, used and left, a
 * highscore copy and the start spell. Bricks-used, bricks-left and tower-move controllers are
 * injected into each board and kept in lists so that _Cleanup can release them. The play
 * controller's countdown-complete event is hooked in _InitStateControllers and unhooked in
 * _Cleanup.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using UnityEngine;

public class EndlessPuzzleGameMode : AbstractEndlessGameMode
{
	public int lives;

	EndlessPuzzleGameModePlayController _gameModePlayController;

	/// <summary>
	/// Starts at 6, and both BRICK_LEFT and TARGET_BRICKS are seeded from it for each board.
	/// </summary>
	int _brickLimit = _BRICK_LIMIT;
	DataModelFloat _targetHeightModel;
	/// <summary>
	/// Used both as the starting TARGET_HEIGHT value and as the limit of the maximum-height rule,
	/// so the wizard's target and the rule agree at 6.2.
	/// </summary>
	float _initialHeight = _INIT_HEIGHT;

	const float _ZOOM_AMOUNT = 1.2f;
	const int _BRICK_LIMIT = 6;
	const float _INIT_HEIGHT = 6.2f;
	const float _REMOVE_BRICK_ABOVE_CAMERA_OFFSET = 4.0f;

	/// <summary>
	/// One entry per board filled in _FillGameModel; each entry has Cleanup called on it in
	/// _Cleanup.
	/// </summary>
	List<BricksUsedController> _bricksUsedControllers; 
	List<BricksLeftController> _bricksLeftControllers;
	List<TowerMoveController> _towerMoveControllers;

	public EndlessPuzzleGameMode() : base()
	{
		_bricksUsedControllers = new List<BricksUsedController>();
		_bricksLeftControllers = new List<BricksLeftController>();
		_towerMoveControllers = new List<TowerMoveController>();
	}

	/// <summary>
	/// Written into each board's SPELL model during _FillGameModel, so it has to be set before
	/// boards are filled; only this class can read it.
	/// </summary>
	public string startSpell
	{
		private get;
		set;
	}
		
	protected override void _Init()
	{
		base._Init();

		_targetHeightModel = new DataModelFloat(false);
		_targetHeightModel.value = _initialHeight;
	}

	protected override void _InitStateControllers()
	{
		base._InitStateControllers();
		AddStateController("INTRO", new EndlessPuzzleGameModeIntroController(skipIntroduction));
		AddStateController("COUNTDOWN", new PuzzleGameModeCountdownController());
		_gameModePlayController = new EndlessPuzzleGameModePlayController(_timeModel, _highestTowerModel, _lowestTowerModel);
		_gameModePlayController.countDownComplete += _HandleCountDownCompleted;
		AddStateController("PLAY", _gameModePlayController);
	}

	protected override void _Cleanup()
	{
		base._Cleanup ();
		// The null checks let cleanup run even if _InitStateControllers never created the play
		// controller.
		if (_gameModePlayController != null)
		{
			_gameModePlayController.countDownComplete -= _HandleCountDownCompleted;
		}
		if (_bricksUsedControllers != null)
		{
			foreach (BricksUsedController control in _bricksUsedControllers)
			{
				control.Cleanup();
			}
		}
		if (_bricksLeftControllers != null)
		{
			foreach (BricksLeftController control in _bricksLeftControllers)
			{
				control.Cleanup();
			}
		}
		if (_towerMoveControllers != null)
		{
			foreach (TowerMoveController control in _towerMoveControllers)
			{
				control.Cleanup();
			}
		}
	}

	public override void AddEffectTriggerListeners(AbstractGameController gameController)
	{
		base.AddEffectTriggerListeners(gameController);
		Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_LOST_PUZZLE", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_LOST_MP_PUZZLE", gameController);
	}

	public override float GetScore()
	{
		// Only the first board counts toward the score, so other boards in the session do not
		// affect it.
		return _gameControllers[0].gameModel.GetDataModel<DataModelInt>("BRICK_COUNT").value;
	}

	protected override void _SetCustomGameStateControllers(AbstractGameController gameController)
	{
		Dictionary<string,AbstractStateController> playStateControllers = new Dictionary<string, AbstractStateController>();
		playStateControllers.Add("ROOF", new PuzzleRoofController(false));
		playStateControllers.Add("BASK", new SinglePlayerLeaderboardBaskController(false, true, "BRICK_COUNT"));
		gameController.customStateControllers = playStateControllers;
	}

	protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController)
	{
		base._FillGameModel(gameModel, gameController);
		DataModelInt bricksZapped = new DataModelInt(false);
		gameModel.AddDataModel("BRICKS_ZAPPED", bricksZapped);
		gameModel.AddDataModel("TARGET_HEIGHT", _targetHeightModel);

		DataModelInt bricksUsedModel = new DataModelInt(false);
		bricksUsedModel.value = 0;
		bricksUsedModel.minValue = 0;
		gameModel.AddDataModel("BRICKS_USED", bricksUsedModel);
		var bricksUsedController = new BricksUsedController(bricksUsedModel);
		gameController.Inject(bricksUsedController);
		_bricksUsedControllers.Add(bricksUsedController);

		DataModelInt bricksLeftModel = new DataModelInt(false);
		// BRICK_LEFT and TARGET_BRICKS both start at 6 but are separate models. The bricks-left
		// controller gets only BRICK_LEFT, so TARGET_BRICKS keeps 6 unless something else writes
		// it.
		bricksLeftModel.value = _brickLimit;
		bricksLeftModel.minValue = 0;
		gameModel.AddDataModel("BRICK_LEFT", bricksLeftModel);

		DataModelInt highestScoreModel = new DataModelInt(false);
		highestScoreModel.value = (int)_highscore;
		gameModel.AddDataModel("HIGHSCORE", highestScoreModel);

		DataModelInt targetBrickLeftModel = new DataModelInt(false);
		targetBrickLeftModel.value = _brickLimit;
		targetBrickLeftModel.minValue = 0;
		gameModel.AddDataModel("TARGET_BRICKS", targetBrickLeftModel);

		var bricksLeftController = new BricksLeftController(bricksLeftModel);
		gameController.Inject(bricksLeftController);
		_bricksLeftControllers.Add(bricksLeftController);

		// SPELL and CAMERA_OFFSET are looked up rather than added, so they must already be in the
		// model from the base fill that runs first.
		var spellModel = gameModel.GetDataModel<DataModelString>("SPELL");
		spellModel.value = startSpell;

        var offsetModel = gameModel.GetDataModel<DataModelFloat>("CAMERA_OFFSET");
        // The tower-move controller works from this board's camera offset and the BRICKS_ZAPPED
        // counter created above.
        TowerMoveController towerMoveController = new TowerMoveController(offsetModel, bricksZapped);
		gameController.Inject(towerMoveController);
		_towerMoveControllers.Add(towerMoveController);
	}


	protected override BrickGuide _CreateBrickGuide(GameModel gameModel)
	{
        // The guide is 80% opaque and reaches down to the floor's depth below zero. It follows
        // this board's camera offset.
        return new BrickGuide(new Color(1.0f, 0.92156863f, 0.7411765f, 0.8f))
		{
			minBottom = -_floorFactory.height,
			cameraOffsetModel = gameModel.GetDataModel<DataModelFloat>("CAMERA_OFFSET")
		};
	}


	protected override TowerPartRemoveChecker _CreateTowerPartRemoveChecker(GameModel gameModel)
	{
		return new TowerPartRemoveOutsideCameraChecker(); 
	}

	protected override AbstractGamePlayRule _CreateGamePlayRule()
	{
		return new MaximumHeightGamePlayRule(_initialHeight);
	}


	protected override string _GetWizardHeightModelName()
	{
		// The wizard height tracks the same shared TARGET_HEIGHT model that each board was given.
		return "TARGET_HEIGHT";
	}

	protected override void _CreateHud(GameModel gameModel, AbstractGameController gameController, Rect viewPort)
	{
		var hud = new EndlessPuzzleHUD (gameModel, viewPort);
		gameController.SetHud(hud);
	}
}
