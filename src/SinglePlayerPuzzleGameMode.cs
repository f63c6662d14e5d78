/*
 * Builds a puzzle level on the single-player base class. _Init creates one target-height model
 * shared by every board, _InitStateControllers wires INTRO, COUNTDOWN and PLAY, and _FillGameModel
 * gives each board its models and controllers. On the player's board, BRICK_COUNT changes keep
 * BRICKS_TO_PLACE at targetBrickCount minus the bricks counted. The play controller's countdown
 * ends the mode, and the health and zap models decide the winner. lives, targetBrickCount and
 * targetHeight are read in these methods, so they need their values first; per-board controllers
 * are kept in lists for _Cleanup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puzzle trial: place targetBrickCount bricks below the laser at targetHeight and keep the tower
/// still. Doing so wins the level; a zapped brick or the last health lost lets the enemy wizard
/// ("NONE") win.
/// </summary>
public class SinglePlayerPuzzleGameMode : AbstractSinglePlayerGameMode
{
	private const float _REMOVE_BRICK_ABOVE_CAMERA_OFFSET = 4.0f;

	public int lives;
	public int targetBrickCount;
	public float targetHeight;

	private SinglePlayerPuzzleGameModePlayController _gameModePlayController;
	/// <summary>
	/// Created once in _Init and added to every board's game model, enemy boards included.
	/// </summary>
	private DataModelFloat _targetHeightModel;
	private DataModelInt _healthModel;
	/// <summary>
	/// Together with _healthModel, assigned only for a non-enemy board, so it holds the last such
	/// board filled. Both are read when the countdown ends, so the player's board must have been
	/// filled by then.
	/// </summary>
	private DataModelInt _bricksZappedModel;
	private DataModelInt _brickCountModel;
	private BricksToPlaceModel _bricksToPlaceModel;
	/// <summary>
	/// The same list object goes to the play controller in _InitStateControllers, before
	/// _FillGameModel adds any controller to it.
	/// </summary>
	private List<HealthController> _healthControllers = new List<HealthController>();
	private List<BricksLeftController> _bricksLeftControllers = new List<BricksLeftController>();
	private List<TowerMoveController> _towerMoveControllers = new List<TowerMoveController>();

	public SinglePlayerPuzzleGameMode() : base()
	{
		_allowWizardMoveDownInBask = false;
	}

	protected override void _Init()
	{
		base._Init();
		_targetHeightModel = new DataModelFloat(false);
		// The value is copied from targetHeight at this point; later changes to the field do not
		// reach the model.
		_targetHeightModel.value = targetHeight;
	}

	protected override void _InitStateControllers()
	{
		base._InitStateControllers();
		AddStateController("INTRO", new SinglePlayerPuzzleGameModeIntroController(skipIntroduction));
		AddStateController("COUNTDOWN", new PuzzleGameModeCountdownController());
		// targetBrickCount is passed by value here, so it must already be set.
		_gameModePlayController = new SinglePlayerPuzzleGameModePlayController(_timeModel, _highestTowerModel, _lowestTowerModel, targetBrickCount, _healthControllers);
		_gameModePlayController.countDownComplete += _HandleCountDownCompleted;
		AddStateController("PLAY", _gameModePlayController);
	}

	protected override void _Cleanup()
	{
		base._Cleanup();
		// The null checks cover cleanup that runs before the state controllers or the player's
		// models exist.
		if (_gameModePlayController != null)
		{
			_gameModePlayController.countDownComplete -= _HandleCountDownCompleted;
		}
		if (_brickCountModel != null)
		{
			_brickCountModel.valueChanged -= _HandleBrickCountChanged;
		}
		foreach (HealthController healthController in _healthControllers)
		{
			healthController.Cleanup();
		}
		foreach (BricksLeftController bricksLeftController in _bricksLeftControllers)
		{
			bricksLeftController.Cleanup();
		}
		foreach (TowerMoveController towerMoveController in _towerMoveControllers)
		{
			towerMoveController.Cleanup();
		}
	}

	public override void AddEffectTriggerListeners(AbstractGameController gameController)
	{
		base.AddEffectTriggerListeners(gameController);
		// Adds BRICK_LOST_PUZZLE on top of the base triggers; the survival mode adds BRICK_LOST
		// and LIFE_LOST instead.
		Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_LOST_PUZZLE", gameController);
	}

	/// <summary>
	/// Both boards see the laser height; only the player's board gets the brick, health and zap
	/// models.
	/// </summary>
	protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController)
	{
		base._FillGameModel(gameModel, gameController);
		gameModel.AddDataModel("TARGET_HEIGHT", _targetHeightModel);
		if (gameController is EnemyGameController)
		{
			return;
		}

		_bricksZappedModel = new DataModelInt(false);
		gameModel.AddDataModel("BRICKS_ZAPPED", _bricksZappedModel);
		// The zap model is shared with the tower move controller. Any value above zero when the
		// countdown ends counts as a failure.
		TowerMoveController towerMoveController = new TowerMoveController(gameModel.GetDataModel<DataModelFloat>("CAMERA_OFFSET"), _bricksZappedModel);
		gameController.Inject(towerMoveController);
		_towerMoveControllers.Add(towerMoveController);

		DataModelInt bricksLeftModel = new DataModelInt(false);
		// Starts full at targetBrickCount, with a minValue of 0.
		bricksLeftModel.value = targetBrickCount;
		bricksLeftModel.minValue = 0;
		gameModel.AddDataModel("BRICK_LEFT", bricksLeftModel);
		BricksLeftController bricksLeftController = new BricksLeftController(bricksLeftModel);
		gameController.Inject(bricksLeftController);
		_bricksLeftControllers.Add(bricksLeftController);

		// BRICKS_TO_PLACE and BRICK_COUNT are looked up, not created, so base._FillGameModel must
		// have added them first.
		_bricksToPlaceModel = gameModel.GetDataModel<BricksToPlaceModel>("BRICKS_TO_PLACE");
		_bricksToPlaceModel.minValue = 0;
		_bricksToPlaceModel.value = targetBrickCount;
		_brickCountModel = gameModel.GetDataModel<DataModelInt>("BRICK_COUNT");
		// From here on, each change in the count updates BRICKS_TO_PLACE: a target of 10 and a
		// count of 7 gives 3.
		_brickCountModel.valueChanged += _HandleBrickCountChanged;

		_healthModel = new DataModelInt(false);
		// Health starts at lives and is capped by it, so lives of 3 gives a range of 0 to 3. A
		// value of 0 when the countdown ends counts as a failure.
		_healthModel.value = lives;
		_healthModel.maxValue = lives;
		_healthModel.minValue = 0;
		gameModel.AddDataModel("HEALTH", _healthModel);
		DataModelBool wizardInvincible = new DataModelBool(false);
		gameModel.AddDataModel("WIZARD_INVINCIBLE", wizardInvincible);
		HealthController healthController = new HealthController(_healthModel, wizardInvincible);
		gameController.Inject(healthController);
		_healthControllers.Add(healthController);
	}

	protected override void _SetCustomGameStateControllers(AbstractGameController gameController)
	{
		// A new dictionary replaces any custom state controllers already set on this game
		// controller.
		Dictionary<string, AbstractStateController> playStateControllers = new Dictionary<string, AbstractStateController>();
		playStateControllers.Add("ROOF", new PuzzleRoofController());
		playStateControllers.Add("BASK", new SinglePlayerBaskController(true, false, false));
		gameController.customStateControllers = playStateControllers;
	}

	protected override void _CreateHud(GameModel gameModel, AbstractGameController gameController, Rect viewPort)
	{
		gameController.SetHud(new SinglePlayerPuzzleHUD(gameModel, viewPort));
	}

	protected override AbstractWizardHUD _CreateEnemyWizardHUD(AbstractGameController playerGameController)
	{
		// The wizard HUD works on a clone of the player's brick picker, not on the picker itself.
		return new PuzzleWizardHUD(playerGameController.brickPicker.Clone(), playerGameController.gameModel);
	}

	protected override BrickGuide _CreateBrickGuide(GameModel gameModel)
	{
		// The guide's lowest bottom is the floor height made negative, and it follows the board's
		// CAMERA_OFFSET model.
		return new BrickGuide(new Color(1.0f, 0.92156863f, 0.7411765f, 0.8f))
		{
			minBottom = -_floorFactory.height,
			cameraOffsetModel = gameModel.GetDataModel<DataModelFloat>("CAMERA_OFFSET")
		};
	}

	protected override TowerPartRemoveChecker _CreateTowerPartRemoveChecker(GameModel gameModel)
	{
		// Passes 4.0 here, where the survival mode passes 0.0 to its own checker.
		return new TowerPartRemoveCheckerPuzzle(_REMOVE_BRICK_ABOVE_CAMERA_OFFSET);
	}

	protected override AbstractGamePlayRule _CreateGamePlayRule()
	{
		// Built from the same targetHeight that fills the TARGET_HEIGHT model.
		return new MaximumHeightGamePlayRule(targetHeight);
	}

	protected override string _GetWizardHeightModelName()
	{
		// The wizard height follows TARGET_HEIGHT, the model added to every board.
		return "TARGET_HEIGHT";
	}

	/// <summary>
	/// The play controller ends the puzzle the same way on a win and on a failure, so the health
	/// and zap models tell which it was.
	/// </summary>
	protected override void _HandleCountDownCompleted(AbstractGameController gameController)
	{
		_gameModeEnded = true;
		// Either condition alone fails the level: health 2 with one brick zapped still fails. Both
		// models exist only once the player's board has been filled.
		bool failed = _healthModel.value == 0 || _bricksZappedModel.value > 0;
		if (failed)
		{
			// On failure, the player's game is ended before the mode end names "NONE". On success,
			// only the mode end is requested, naming the board's id.
			_OnGameEndRequest(gameController.id);
		}
		_OnGameModeEndRequest(new string[] { failed ? "NONE" : gameController.id });
	}

	private void _HandleBrickCountChanged(int value, int previousValue)
	{
		// Placing more than targetBrickCount bricks gives a negative difference, such as 10 - 12 =
		// -2, which meets the model's minValue of 0.
		_bricksToPlaceModel.value = targetBrickCount - value;
	}
}
