using System.Collections.Generic;

// This controller is specifically designed for the game mode where survival is required and the game's
// contents are submitted to leaderboards.
public class SinglePlayerLeaderboardSurvivalGameModePlayController : SinglePlayerGameModePlayController, IBackgroundsInjectable
{
	// Create private Instance Variables.
	private List<HealthController> _healthControllers;
    /// <summary>
    /// Set by injection; the curse handlers below loop over it, so it must be set before a wave
    /// starts.
    /// </summary>
    private AbstractBackground[] _backgrounds;

	// Constructor
	public SinglePlayerLeaderboardSurvivalGameModePlayController(DataModelFloat timeModel, DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel, List<HealthController> healthControllers) : base(timeModel, highestTowerModel, lowestTowerModel)
    {
        // Capture parameters.
        _healthControllers = healthControllers;
    }
	
	// Release resources.
	public override void Cleanup()
	{
        // Remove event handlers.
        foreach (AbstractGameController gameController in _gameControllers)
        {
            // Undoes the subscriptions made in AddGameController, so the game controllers no
            // longer call this instance.
            gameController.cursesActivated -= _HandleCursesActivated;
            gameController.cursesDeactivated -= _HandleCursesDeactivated;
        }

		// Call base logic.
		base.Cleanup();
	}

	// Allow the controller to be updated.
	public override void UpdateController()
	{
		// Call base behaviour.
		base.UpdateController();

        // Update health controllers.
        foreach (HealthController healthController in _healthControllers)
        {
            healthController.Update();
        }
	}

    // Identify game controllers and perform injects.
    public override void AddGameController(AbstractGameController gameController)
    {
        // Call base behaviour.
        base.AddGameController(gameController);

        // Attach event handlers.
        gameController.cursesActivated += _HandleCursesActivated;
        gameController.cursesDeactivated += _HandleCursesDeactivated;
    }

    // Identify necessary backgrounds.
    public void SetBackgrounds(AbstractBackground[] backgrounds)
    {
        _backgrounds = backgrounds;
    }

	// Check if game play rules have been met.
	protected override void _CheckGamePlayRules()
	{
        // Call base behaviour.
        base._CheckGamePlayRules();

        // Get game model.
        GameModel model = _gameModels[_gameControllers[0].id];

        // Get tower height.
        TowerHeightModel towerHeightModel = model.GetDataModel("TOWER_HEIGHT") as TowerHeightModel;
        
        // Set tower height models.
        _highestTowerModel.value = towerHeightModel.value;
        _lowestTowerModel.value = towerHeightModel.value;
	}

    // Called when curses are activated.
    protected void _HandleCursesActivated(int waveNumber)
    {
        // Update backgrounds.
        foreach (AbstractBackground background in _backgrounds)
        {
            // Backgrounds of other types get nothing. Deactivation resets only SurvivalBackground;
            // SurvivalForeground receives no call when a wave ends.
            if (background is SurvivalBackground)
            {
                (background as SurvivalBackground).ActivateCurseMode();
            }
            else if (background is SurvivalForeground)
            {
                (background as SurvivalForeground).WaveActivated(waveNumber);
            }
        }
    }

    // Called when curses are deactivated.
    protected void _HandleCursesDeactivated()
    {
        // Update backgrounds.
        foreach (AbstractBackground background in _backgrounds)
        {
            if (background is SurvivalBackground)
            {
                (background as SurvivalBackground).DeactivateCurseMode();
            }
        }
    }
}
