/*
 * Builds a survival level. _InitStateControllers wires INTRO, COUNTDOWN and a play controller made
 * from totalBricks and the shared health controller list. _FillGameModel gives the player's board
 * bricks-used, bricks-left and health models with their controllers. Two endings compete: a
 * completed countdown names the board as winner, while health falling to 0 meets the end condition
 * and names "NONE". lives and totalBricks are read during setup, so they need their values first;
 * per-board controllers are kept in lists for _Cleanup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Survival trial: use totalBricks bricks while the enemy wizard curses them. Using them all and
/// holding through the countdown wins the level; losing the last health lets the enemy ("NONE")
/// win.
/// </summary>
public class SinglePlayerSurvivalGameMode : AbstractSinglePlayerGameMode
{
	public int lives;
	public int totalBricks;

	private SinglePlayerBricksGameModePlayController _gameModePlayController;
	/// <summary>
	/// The same list object goes to the play controller in _InitStateControllers, before
	/// _FillGameModel adds any controller to it.
	/// </summary>
	private List<HealthController> _healthControllers = new List<HealthController>();
	private List<BricksUsedController> _bricksUsedControllers = new List<BricksUsedController>();
	private List<BricksLeftController> _bricksLeftControllers = new List<BricksLeftController>();

	public SinglePlayerSurvivalGameMode() : base()
	{
	}

	protected override void _InitStateControllers()
	{
		base._InitStateControllers();
		AddStateController("INTRO", new SinglePlayerSurvivalGameModeIntroController(skipIntroduction));
		AddStateController("COUNTDOWN", new SurvivalModeCountdownController());
		_gameModePlayController = new SinglePlayerBricksGameModePlayController(totalBricks, _timeModel, _highestTowerModel, _lowestTowerModel, _healthControllers);
		_gameModePlayController.countDownComplete += _HandleCountDownCompleted;
		AddStateController("PLAY", _gameModePlayController);
	}

	protected override void _Cleanup()
	{
		base._Cleanup();
		if (_gameModePlayController != null)
		{
			// The null check covers cleanup that runs before the state controllers were made.
			_gameModePlayController.countDownComplete -= _HandleCountDownCompleted;
		}
		foreach (HealthController healthController in _healthControllers)
		{
			healthController.Cleanup();
		}
		foreach (BricksUsedController bricksUsedController in _bricksUsedControllers)
		{
			bricksUsedController.Cleanup();
		}
		foreach (BricksLeftController bricksLeftController in _bricksLeftControllers)
		{
			bricksLeftController.Cleanup();
		}
	}

	public override void AddEffectTriggerListeners(AbstractGameController gameController)
	{
		base.AddEffectTriggerListeners(gameController);
		Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_LOST", gameController);
		// Adds BRICK_LOST and LIFE_LOST on top of the base triggers; the puzzle mode adds
		// BRICK_LOST_PUZZLE instead.
		Singleton<EffectTriggerManager>.instance.AddTriggerListener("LIFE_LOST", gameController);
	}

	/// <summary>
	/// Only the player's board gets the brick and health models and the end condition.
	/// </summary>
	protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController)
	{
		base._FillGameModel(gameModel, gameController);
		if (gameController is EnemyGameController)
		{
			return;
		}

		DataModelInt bricksUsedModel = new DataModelInt(false);
		// Only the floor is set; the starting value is whatever DataModelInt starts with.
		bricksUsedModel.minValue = 0;
		gameModel.AddDataModel("BRICKS_USED", bricksUsedModel);
		BricksUsedController bricksUsedController = new BricksUsedController(bricksUsedModel);
		gameController.Inject(bricksUsedController);
		_bricksUsedControllers.Add(bricksUsedController);

		DataModelInt bricksLeftModel = new DataModelInt(false);
		// Starts full at totalBricks, for example 30, with a minValue of 0.
		bricksLeftModel.value = totalBricks;
		bricksLeftModel.minValue = 0;
		gameModel.AddDataModel("BRICK_LEFT", bricksLeftModel);
		BricksLeftController bricksLeftController = new BricksLeftController(bricksLeftModel);
		gameController.Inject(bricksLeftController);
		_bricksLeftControllers.Add(bricksLeftController);

		DataModelInt health = new DataModelInt(false);
		health.value = lives;
		// lives sets both the start and the ceiling, so health stays between 0 and lives.
		health.maxValue = lives;
		health.minValue = 0;
		gameModel.AddDataModel("HEALTH", health);
		DataModelBool wizardInvincible = new DataModelBool(false);
		gameModel.AddDataModel("WIZARD_INVINCIBLE", wizardInvincible);

		HealthController healthController = new HealthController(health, wizardInvincible);
		gameController.Inject(healthController);
		_healthControllers.Add(healthController);

		// Compares health with 0 using LESS_THAN_OR_EQUAL on a DESCENDING value, so a drop from 1
		// to 0 meets it.
		_SetGameModeEndCondition(new CompareConditionInt(health, 0, ComparisonType.LESS_THAN_OR_EQUAL, ValueDirection.DESCENDING));
	}

	protected override void _CreateHud(GameModel gameModel, AbstractGameController gameController, Rect viewPort)
	{
		gameController.SetHud(new SinglePlayerSurvivalHUD(gameModel, viewPort));
	}

	protected override AbstractWizardHUD _CreateEnemyWizardHUD(AbstractGameController playerGameController)
	{
		// The wizard HUD works on a clone of the player's brick picker, not on the picker itself.
		return new SurvivalWizardHUD(playerGameController.brickPicker.Clone(), playerGameController.gameModel);
	}

	protected override TowerPartRemoveChecker _CreateTowerPartRemoveChecker(GameModel gameModel)
	{
		// Passes 0.0 here, where the puzzle mode passes 4.0 to its own checker.
		return new TowerPartRemoveCheckerSurvival(0.0f);
	}

	protected override void _HandleCountDownCompleted(AbstractGameController gameController)
	{
		_gameModeEnded = true;
		// The winner is the board passed in by the play controller.
		_OnGameModeEndRequest(new string[] { gameController.id });
	}

	/// <summary>
	/// The player's health ran out: the enemy wizard wins.
	/// </summary>
	protected override void _HandleGameModeEndConditionSuccess(AbstractCondition condition)
	{
		_gameModeEnded = true;
		// Uses the first game controller as the player's board, because the condition carries no
		// board.
		_OnGameEndRequest(_gameControllers[0].id);
		_OnGameModeEndRequest(new string[] { "NONE" });
	}
}
