/*
 * Runs a multiplayer survival match as a chain of states: EXPLANATION, INTRO, COUNTDOWN and PLAY.
 * For each board, _FillGameModel creates bricks-used, bricks-left and health models with their
 * controllers and stores the controllers so that _Cleanup can release them. Each board's health
 * condition is registered twice: as that board's own end condition and inside the shared compound
 * end condition created in _Init. The play controller raises countdown events, and a completed
 * countdown ends the mode with that board as the only winner. lives and totalBricks must be set
 * before the state controllers and game models are built, because those steps read them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Multiplayer survival: each board has lives and must use totalBricks bricks. A board whose
/// health runs out is out; the first to use its bricks through the countdown, or the last board
/// left, wins.
/// </summary>
public class SurvivalGameMode : AbstractMultiPlayerGameMode
{
	/// <summary>
	/// Starting and maximum health of every board.
	/// </summary>
	public int lives;
	/// <summary>
	/// Starting value of each board's BRICK_LEFT model; it is also passed to the play controller.
	/// </summary>
	public int totalBricks;

	private MultiPlayerSurvivalGameModePlayController _gameModePlayController;
	/// <summary>
	/// One entry per board, added in _FillGameModel and cleaned up in _Cleanup; the health list is
	/// also given to the play controller.
	/// </summary>
	private List<HealthController> _healthControllers = new List<HealthController>();
	private List<BricksUsedController> _bricksUsedControllers = new List<BricksUsedController>();
	private List<BricksLeftController> _bricksLeftControllers = new List<BricksLeftController>();

	public SurvivalGameMode() : base()
	{
	}

	/// <summary>
	/// The mode ends when all boards but one are out; each board's health condition joins it in
	/// _FillGameModel.
	/// </summary>
	protected override void _Init()
	{
		base._Init();
		// The compound starts empty; _FillGameModel adds one health condition per board.
		_endCondition = new LastCompoundCondition();
		_SetGameModeEndCondition(_endCondition);
	}

	protected override void _InitStateControllers()
	{
		base._InitStateControllers();
		// The explanation state names "INTRO" as the state that follows it.
		AddStateController("EXPLANATION", new GameModeExplanationController(_explanationId, _showControls, "INTRO", skipExplanation));
		// The intro gets a fresh DataModelFloat of its own, together with the "SURVIVAL" title key
		// and the skip flags.
		AddStateController("INTRO", new MultiPlayerRaceGameModeIntroController(new DataModelFloat(false), "SURVIVAL", skipIntroduction, skipModeTitle));
		AddStateController("COUNTDOWN", new SurvivalModeCountdownController());
		_gameModePlayController = new MultiPlayerSurvivalGameModePlayController(totalBricks, _highestTowerModel, _lowestTowerModel, _dropSpeedController, _healthControllers);
		// These subscriptions are removed in _Cleanup.
		_gameModePlayController.countDownComplete += _HandleCountDownComplete;
		_gameModePlayController.countDownStarted += _HandleCountDownStarted;
		_gameModePlayController.countDownAborted += _HandleCountDownAborted;
		AddStateController("PLAY", _gameModePlayController);
	}

	protected override void _Cleanup()
	{
		// This is null if _InitStateControllers never ran.
		if (_gameModePlayController != null)
		{
			_gameModePlayController.countDownComplete -= _HandleCountDownComplete;
			_gameModePlayController.countDownStarted -= _HandleCountDownStarted;
			_gameModePlayController.countDownAborted -= _HandleCountDownAborted;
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
		// The base cleanup runs last, after this mode's own controllers have been released.
		base._Cleanup();
	}

	public override void AddEffectTriggerListeners(AbstractGameController gameController)
	{
		base.AddEffectTriggerListeners(gameController);
		// Adds the survival-only BRICK_LOST and LIFE_LOST triggers to the base set.
		Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_LOST", gameController);
		Singleton<EffectTriggerManager>.instance.AddTriggerListener("LIFE_LOST", gameController);
	}

	protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController)
	{
		base._FillGameModel(gameModel, gameController);

		// Counts bricks used from 0; it can never go below 0.
		DataModelInt bricksUsedModel = new DataModelInt(false);
		bricksUsedModel.minValue = 0;
		gameModel.AddDataModel("BRICKS_USED", bricksUsedModel);
		BricksUsedController bricksUsedController = new BricksUsedController(bricksUsedModel);
		gameController.Inject(bricksUsedController);
		_bricksUsedControllers.Add(bricksUsedController);

		DataModelInt bricksLeftModel = new DataModelInt(false);
		// Counts down from totalBricks; with totalBricks 30 it starts at 30 and stops at 0.
		bricksLeftModel.value = totalBricks;
		bricksLeftModel.minValue = 0;
		gameModel.AddDataModel("BRICK_LEFT", bricksLeftModel);
		BricksLeftController bricksLeftController = new BricksLeftController(bricksLeftModel);
		gameController.Inject(bricksLeftController);
		_bricksLeftControllers.Add(bricksLeftController);

		// Health is kept between 0 and lives; with lives 3 it starts at 3 and can only fall to 0.
		DataModelInt health = new DataModelInt(false);
		health.value = lives;
		health.maxValue = lives;
		health.minValue = 0;
		gameModel.AddDataModel("HEALTH", health);
		DataModelBool wizardInvincible = new DataModelBool(false);
		gameModel.AddDataModel("WIZARD_INVINCIBLE", wizardInvincible);
		HealthController healthController = new HealthController(health, wizardInvincible);
		gameController.Inject(healthController);
		_healthControllers.Add(healthController);

		// A board whose health reaches 0 is out.
		CompareConditionInt healthCondition = new CompareConditionInt(health, 0, ComparisonType.LESS_THAN_OR_EQUAL, ValueDirection.DESCENDING);
		// The same condition ends this board and also counts toward the compound end of the whole
		// mode.
		_SetEndCondition(gameController, healthCondition);
		_endCondition.AddCompareCondition(healthCondition);
	}

	protected override void _CreateHud(GameModel gameModel, AbstractGameController gameController, Rect viewPort)
	{
		gameController.SetHud(new SurvivalHUD(gameModel, viewPort, gameController.id));
	}

	protected override TowerPartRemoveChecker _CreateTowerPartRemoveChecker(GameModel gameModel)
	{
		// Survival always uses a checker built with 0.0f.
		return new TowerPartRemoveCheckerSurvival(0.0f);
	}

	/// <summary>
	/// The board that used its bricks and held through the countdown wins.
	/// </summary>
	private void _HandleCountDownComplete(AbstractGameController gameController)
	{
		// The flag is set before the end request goes out.
		_gameModeEnded = true;
		_OnGameModeEndRequest(new string[] { gameController.id });
	}
}
