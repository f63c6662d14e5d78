using UnityEngine;

/// <summary>
/// Base for the single-player modes (trials and endless runs): one local board, and in the trials
/// an enemy wizard's board with id "NONE". Keeps the elapsed and remaining time and the spell, tower
/// and brick models the single-player controllers, HUDs and backgrounds read.
/// </summary>
public abstract class AbstractSinglePlayerGameMode : AbstractGameMode
{
	protected DataModelFloat _timeModel;
	protected DataModelFloat _timeLeftModel;

	protected AbstractSinglePlayerGameMode() : base()
	{
	}

	/// <summary>
	/// Elapsed and remaining time are shared by the boards of the mode.
	/// </summary>
	protected override void _Init()
	{
		_timeModel = new DataModelFloat(false);
		_timeLeftModel = new DataModelFloat(false);
	}

	/// <summary>
	/// The explanation leads into INTRO; subclasses add INTRO, COUNTDOWN and PLAY.
	/// </summary>
	protected override void _InitStateControllers()
	{
		_showControls = Singleton<ExplanationManager>.instance.GetShowSinglePlayerControls();
		AddStateController("EXPLANATION", new GameModeExplanationController(_explanationId, _showControls, "INTRO", skipExplanation));
		AddStateController("END", new GameModeEndController());
	}

	/// <summary>
	/// The score a run ends with; the endless modes give their own.
	/// </summary>
	public virtual float GetScore()
	{
		return _gameControllers[0].gameModel.GetDataModel<DataModelInt>("BRICK_COUNT").value;
	}

	protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController)
	{
		base._FillGameModel(gameModel, gameController);

		gameModel.AddDataModel("SPELL", new DataModelString(false));
		gameModel.AddDataModel("SPELL_DARK", new DataModelString(false));
		gameModel.AddDataModel("SPELL_DARK_PREVIEW", new DataModelString(false));
		gameModel.AddDataModel("HIGHEST_TOWER", _highestTowerModel);
		gameModel.AddDataModel("LOWEST_TOWER", _lowestTowerModel);
		gameModel.AddDataModel("TIME", _timeModel);
		gameModel.AddDataModel("TIME_LEFT", _timeLeftModel);
		gameModel.AddDataModel("BRICKS_TO_PLACE", new BricksToPlaceModel());
		gameModel.AddDataModel("BRICKS_SPAWNED", new BricksSpawnedModel());
	}

	/// <summary>
	/// The enemy wizard's board shows no HUD of its own.
	/// </summary>
	protected override bool _ShouldCreateHUD(AbstractGameController gameController)
	{
		return !(gameController is EnemyGameController);
	}

	/// <summary>
	/// The enemy board gets its wizard HUD here, before its Init, built from the player's board
	/// (added first).
	/// </summary>
	protected override void _AddGameController(AbstractGameController gameController)
	{
		if (gameController is EnemyGameController)
		{
			((EnemyGameController)gameController).SetEnemyWizardHUD(_CreateEnemyWizardHUD(_gameControllers[0]));
		}
	}

	protected virtual AbstractWizardHUD _CreateEnemyWizardHUD(AbstractGameController playerGameController)
	{
		return null;
	}

	/// <summary>
	/// The countdown ends the run of the board it ran for (the endless pacer caught up).
	/// </summary>
	protected virtual void _HandleCountDownCompleted(AbstractGameController gameController)
	{
		_OnGameEndRequest(gameController.id);
	}
}
