/*
 * Endless survival mode with lives, scored by the first board's brick count. Each board gets a
 * HEALTH model that starts and is capped at lives, a bricks-used counter and a health controller.
 * For each board a mode end condition is registered that holds when health falls to zero or below.
 * The same health controller list instance is passed to the play controller when it is built and
 * is filled later by _FillGameModel. _GetIdByCondition maps a condition back to its board by
 * searching the brick-count, game-end and health conditions, in that order.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndlessSurvivalGameMode : AbstractEndlessGameMode
{
	/// <summary>
	/// Starting and maximum health for every board. It is read in _FillGameModel, so it must be set
	/// before boards are filled.
	/// </summary>
	public int lives;
	public int totalBricks;

	SinglePlayerLeaderboardSurvivalGameModePlayController _gameModePlayController;

	List<HealthController> _healthControllers; 
	List<BricksUsedController> _bricksUsedControllers; 
	Dictionary<string, AbstractCondition> _brickCountConditions = new Dictionary<string, AbstractCondition>();
	/// <summary>
	/// One health condition per board id. Dictionary.Add throws ArgumentException if two boards
	/// share an id.
	/// </summary>
	Dictionary<string, AbstractCondition> _healthConditions = new Dictionary<string, AbstractCondition>();

	public EndlessSurvivalGameMode() : base()
	{
		// Created in the constructor so the list already exists when _InitStateControllers passes
		// it to the play controller.
		_healthControllers = new List<HealthController>();
		_bricksUsedControllers = new List<BricksUsedController>();
	}

	protected override void _Init()
	{
		base._Init();
	}

	protected override void _InitStateControllers()
	{
		base._InitStateControllers();

		AddStateController("INTRO", new EndlessSurvivalGameModeIntroController());
		AddStateController("COUNTDOWN", new SurvivalModeCountdownController());
		_gameModePlayController = new SinglePlayerLeaderboardSurvivalGameModePlayController(_timeModel, _highestTowerModel, _lowestTowerModel, _healthControllers);
		_gameModePlayController.countDownComplete += _HandleCountDownCompleted;
		AddStateController("PLAY", _gameModePlayController);
	}

	protected override void _Cleanup()
	{
		base._Cleanup ();
		if (_bricksUsedControllers != null)
		{
			foreach (BricksUsedController control in _bricksUsedControllers)
			{
				control.Cleanup();
			}
		}
		if (_gameModePlayController != null)
		{
			_gameModePlayController.countDownComplete -= _HandleCountDownCompleted;
		}
	}

	public override void AddEffectTriggerListeners(AbstractGameController gameController)
	{
		base.AddEffectTriggerListeners(gameController);
		Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_LOST", gameController);
		Singleton<EffectTriggerManager>.instance.AddTriggerListener("LIFE_LOST", gameController);
	}

	public override float GetScore()
	{
		return _gameControllers[0].gameModel.GetDataModel<DataModelInt>("BRICK_COUNT").value;
	}

	protected override void _SetCustomGameStateControllers(AbstractGameController gameController)
	{
		Dictionary<string, AbstractStateController> playStateControllers = new Dictionary<string, AbstractStateController>();
		playStateControllers.Add("GAME", new SinglePlayerLeaderboardGamePlayController());
		playStateControllers.Add("ROOF", new LocalRoofController("ROOF_02", false));
		playStateControllers.Add("BASK", new SinglePlayerLeaderboardBaskController(false, false, "BRICK_COUNT"));
		gameController.customStateControllers = playStateControllers;
	}

	protected override TowerPartRemoveChecker _CreateTowerPartRemoveChecker(GameModel gameModel)
	{
        return new TowerPartRemoveCheckerSurvival(0.0f); 
	}

	protected override void _CreateHud(GameModel gameModel, AbstractGameController gameController, Rect viewPort)
	{
		if (gameController.id != "NONE") 
		{
			AbstractHUD hud = new SurvivalLeaderboardHUD(gameModel, viewPort);
			gameController.SetHud(hud);
		}
	}

	protected override AbstractWizardHUD _CreateEnemyWizardHUD(AbstractGameController playerGameController)
	{
		// The enemy wizard HUD gets a clone of the player's brick picker rather than the picker
		// itself, together with the player's game model.
		return new SurvivalWizardHUD(playerGameController.brickPicker.Clone(), playerGameController.gameModel);
	}

	protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController)
	{
		base._FillGameModel(gameModel, gameController);

		DataModelInt bricksUsedModel = new DataModelInt(false);
		bricksUsedModel.value = 0;
		bricksUsedModel.minValue = 0;
		gameModel.AddDataModel("BRICKS_USED", bricksUsedModel);
		var bricksUsedController = new BricksUsedController(bricksUsedModel);
		gameController.Inject(bricksUsedController);
		_bricksUsedControllers.Add(bricksUsedController);

		DataModelInt health = new DataModelInt(false);
		// For example, with lives = 3, HEALTH starts at 3, is capped at 3 and cannot drop below 0.
		health.value = lives;
		health.maxValue = lives;
		health.minValue = 0;
		gameModel.AddDataModel("HEALTH", health);

		DataModelInt highestScoreModel = new DataModelInt(false);
		highestScoreModel.value = (int)_highscore;
		gameModel.AddDataModel("HIGHSCORE", highestScoreModel);

		// Starts false; this board's health controller receives it along with HEALTH.
		DataModelBool wizardInvincible = new DataModelBool(false);
		gameModel.AddDataModel("WIZARD_INVINCIBLE", wizardInvincible);

		// The stats stay null for a board without a user, and the health controller is given that
		// null.
		GameStats highscoreStats = null;
		if(gameController.user != null) 
		{
			highscoreStats = gameController.user.gameStats;
		}

		var healthController = new HealthController(health, wizardInvincible, highscoreStats);
		gameController.Inject(healthController);
		_healthControllers.Add(healthController);

        // Holds when HEALTH is at or below 0, with the value direction set to descending. It is
        // registered as a mode end condition and also stored under the board id so that
        // _GetIdByCondition can map it back.
        CompareConditionInt healthCondition = new CompareConditionInt(health, 0, ComparisonType.LESS_THAN_OR_EQUAL, ValueDirection.DESCENDING);
        _SetGameModeEndCondition(healthCondition);
        _healthConditions.Add(gameController.id, healthCondition);
    }

	/// <summary>
	/// Returns the first id whose condition equals the given one, searching brick-count, then
	/// game-end, then health conditions. Returns null if nothing matches.
	/// </summary>
	protected override string _GetIdByCondition(AbstractCondition condition)
	{
		foreach (string id in _brickCountConditions.Keys)
		{
			if(_brickCountConditions[id] == condition)
			{
				return id;
			}
		}
		foreach (string id in _gameEndConditions.Keys)
		{
			if(_gameEndConditions[id] == condition)
			{
				return id;
			}
		}
		foreach (string id in _healthConditions.Keys)
		{
			if(_healthConditions[id] == condition)
			{
				return id;
			}
		}
		return null;
	}

	protected override BrickGuide _CreateBrickGuide(GameModel gameModel)
	{
		// The guide is half transparent and bottoms out at -12.5.
		return new BrickGuide(new Color(1.0f, 0.8666667f, 1.0f, 0.5f))
		{
			minBottom = -12.5f
		};
	}
}
