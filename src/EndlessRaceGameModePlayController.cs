using UnityEngine;
using DG.Tweening;

// This play controller is specifically designed for the Endless Race game mode.
public class EndlessRaceGameModePlayController : SinglePlayerGameModePlayController, IGamePlayControllerInjectable, ITowerInjectable, ITowerCameraInjectable
{
	// Create constants.
	private const float _PACER_SPEED_START = 0.2f;
    private const float _PACER_SPEED_MAX = 1.5f;
    private const float _PACER_SPEED_INCREMENT_START = 0.05f;
    private const float _PACER_SPEED_INCREMENT_MAX = 0.1f;
    private const float _PACER_SPEED_INCREMENT_INCREASE = 0.01f;
    private const float _TARGET_HEIGHT_INCREMENT_START = 10f;
    private const float _TARGET_HEIGHT_INCREMENT_INCREASE_START_HEIGHT = 150f;
    private const float _TARGET_HEIGHT_INCREMENT_INCREASE = 1f;
    /// <summary>
    /// Each checkpoint lowers the pacer by 2 units over one second, which gives the player room to
    /// build.
    /// </summary>
    private const float _PACER_HEIGHT_DECREASE = 2f;

    private const float _PACER_PAUSE_TIME = 2f;
    /// <summary>
    /// Seconds left in the current pause. While this is positive, UpdateController counts it down,
    /// and it calls _ResumePacer once when it drops to zero.
    /// </summary>
    private float _pacerPauseTime;

	// Create private Instance Variables.
	private AbstractGameController _gameController;
	private AbstractGamePlayController _gamePlayController;
    private Tower _tower;
    private AbstractTowerCamera _towerCamera;
    private TowerHeightModel _towerHeightModel;
    private DataModelFloat _pacerHeightModel;
    private DataModelFloat _pacerSpeedModel;
    private DataModelFloat _targetHeightModel;
    private DataModelInt _scoreHeightModel;
    private bool _ending;
    /// <summary>
    /// These persist across Enable calls on this instance, so speed is not reset to 0.2 if the
    /// controller is re-enabled.
    /// </summary>
    private float _currentPacerSpeed = _PACER_SPEED_START;
    private float _currentPacerSpeedIncrement = _PACER_SPEED_INCREMENT_START;
    private float _targetHeightIncrement;

	// Constructor
	public EndlessRaceGameModePlayController(DataModelFloat timeModel, DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel) : base(timeModel, highestTowerModel, lowestTowerModel)
    {
    }

    // Get and set the pacer height on game model via properties.
    private float _pacerHeight
    {
        get { return _GetPacerHeight(); }
        set { _SetPacerHeight(value); }
    }
	
	// Release resources.
	public override void Cleanup()
	{
		// Remove handler.
		if (_gamePlayController != null)
		{
			_gamePlayController.trigger -= _HandleTrigger;
		}
		
        // Kill tweens for this object.
        DoTweenUtil.CleanupTweens(this);

		// Call base logic.
		base.Cleanup();
	}

	// Identify specific resources for Activity; instantiate the resources and register for pertinent data from the data model.
	public override void Enable(string prevStateName, object data = null)
    {
        // Get data models.
        GameModel model = _gameModels[_gameControllers[0].id];
        _pacerSpeedModel = model.GetDataModel<DataModelFloat>("PACER_SPEED");
        _pacerHeightModel = model.GetDataModel<DataModelFloat>("PACER_HEIGHT");
        _targetHeightModel = model.GetDataModel<DataModelFloat>("TARGET_HEIGHT");
        _towerHeightModel = model.GetDataModel<TowerHeightModel>("TOWER_HEIGHT");
        _scoreHeightModel = model.GetDataModel<DataModelInt>("SCORE_HEIGHT");

        // Reset pacer speed.
        _pacerSpeedModel.value = _currentPacerSpeed;

        // Initialize target height.
        _targetHeightModel.value = _TARGET_HEIGHT_INCREMENT_START;

        // Initialize target height increment.
        _targetHeightIncrement = _TARGET_HEIGHT_INCREMENT_START;

        // Call base logic.
        base.Enable(prevStateName, data);
    }
	
    // Update controller.
    public override void UpdateController()
    {
        // If the game is not ending, update pacer height and resume countdown.
        if (!_ending)
        {
            // Check if pacing should resume.
            if (_pacerPauseTime > 0f)
            {
                // Speed is 0 during the pause, so the pacer keeps its height, apart from the
                // lowering tween.
                _pacerPauseTime -= Time.deltaTime;

                if (_pacerPauseTime <= 0f)
                {
                    _ResumePacer();
                }
            }
            
            // Increase pacer height by speed.
            _pacerHeight += _pacerSpeedModel.value * Time.deltaTime;
        }

        // Call base logic.
        base.UpdateController();
    }

    // Identify game controllers and perform injects.
    public override void AddGameController(AbstractGameController gameController)
    {
        // Call base logic.
        base.AddGameController(gameController);

        // If _gameController is empty, it means this game mode only supports one game controller and this must be it.
        if (_gameController == null)
        {
            // Set _gameController.
            _gameController = gameController;

            // Perform IGamePlayControllerInjectable injection, now that game controller exists.
            _gameController.Inject(this);
        }
    }

    // This method will allow the Tower to be injected.
    public void SetTower(Tower tower)
    {
        _tower = tower;
    }

    // This method will allow the tower camera to be injected.
    public void SetTowerCamera(AbstractTowerCamera towerCamera)
    {
        _towerCamera = towerCamera;
    }

	// This method will allow the game play controller to be injected, which is used to listen for triggers.
	public override void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		// Call base behaviour.
		base.SetGamePlayController(gamePlayController);
		
		// Capture game play controller.
		_gamePlayController =  gamePlayController;
		
		// Attach event handler.
		_gamePlayController.trigger += _HandleTrigger;
	}
	
    // Check if bricks need to be spawned, and start the process.
    protected override void _CheckGamePlayRules()
    {
        // Do base behaviour.
        base._CheckGamePlayRules();

        // Set tower height models.
        _highestTowerModel.value = _towerHeightModel.value;
        _lowestTowerModel.value = _towerHeightModel.value;

        // Reset scoring height.
        float scoreHeight = _towerHeightModel.value;

        // If the height is 1 or lower, reset it to 0 to prevent odd score bug.
        if (scoreHeight <= 1f)
        {
            // Tower heights of 1 or less score 0.
            scoreHeight = 0f;
        }

        // Score is tower height × 10, rounded up. For example, a height of 3.2 scores 32.
        _scoreHeightModel.value = Mathf.Max(0, Mathf.CeilToInt(_TARGET_HEIGHT_INCREMENT_START * scoreHeight));

        // If pacing block has reached tower, proceed with ending.
        if (!_ending && _pacerHeightModel.value >= _towerHeightModel.value)
        {
            // Stop new bricks from spawning.
            if (_gameController is LocalGameController)
            {
                (_gameController as LocalGameController).DisableBrickSpawning();
            }

            // Kill tower physics.
            _tower.StopPhysics();

            // Start ending animations.
            _StartEndAnimation();

            // Stop game logic here.
            _ending = true;
        }
    }

    // Increment target height, and increase pacer speed.
    private void _ReachCheckpoint()
    {
        // If tile height has surpassed the max height, start incrementing the target height by 1 unit each time.
        if (_targetHeightModel.value >= _TARGET_HEIGHT_INCREMENT_INCREASE_START_HEIGHT)
        {
            _targetHeightIncrement += _TARGET_HEIGHT_INCREMENT_INCREASE;
        }

        // Increment target height.
        _targetHeightModel.value += _targetHeightIncrement;

        // Pause pacer.
        _PausePacer();
    }

    // Stop pacer and decrease pacer height.
    private void _PausePacer()
    {
        // Stop pacer.
        _pacerSpeedModel.value = 0f;

        // Lower pacer height.
        DoTweenUtil.AddTween(this, DOTween.To(() => _pacerHeight, x => _pacerHeight = x, _pacerHeight - _PACER_HEIGHT_DECREASE, 1f).SetEase(Ease.InOutSine));
        
        // Resume pacer after a set amount of time.
        _pacerPauseTime = _PACER_PAUSE_TIME;
    }

    // Resume the pacer, which boosts the speed.
    private void _ResumePacer()
    {
        // Add to pacer speed/speed increment.
        _currentPacerSpeed = Mathf.Min(_currentPacerSpeed + _currentPacerSpeedIncrement, _PACER_SPEED_MAX);
        _pacerSpeedModel.value = _currentPacerSpeed;
        _currentPacerSpeedIncrement = Mathf.Min(_currentPacerSpeedIncrement + _PACER_SPEED_INCREMENT_INCREASE, _PACER_SPEED_INCREMENT_MAX);
    }

    // Start ending animation sequence.
    private void _StartEndAnimation()
    {
        // Create sequence.
        Sequence endAnimationSequence = DOTween.Sequence().OnComplete(_HandleEndAnimationCompleted);
        DoTweenUtil.AddTween(this, endAnimationSequence);

        // Reset pacer speed.
        _pacerSpeedModel.value = _PACER_SPEED_START;

        // Perform animation.
        float topHeight = _towerHeightModel.value + 5f;
        // The pacer overshoots to 5 units above the tower, then drops to 1 unit below the camera's
        // bottom edge.
        float bottomHeight = _towerCamera.bottom - 1f;
        endAnimationSequence.Append(DOTween.To(() => _pacerHeight, x => _pacerHeight = x, topHeight, 0.8f).SetEase(Ease.OutSine));
        // The delay reuses the 0.2 starting-speed constant as seconds.
        endAnimationSequence.Append(DOTween.To(() => _pacerHeight, x => _pacerHeight = x, bottomHeight, 0.8f).SetEase(Ease.InExpo).SetDelay(_PACER_SPEED_START));
    }

	// Handle triggers from tile.
	private void _HandleTrigger(string trigger)
	{
        // Each spell pickup counts as a checkpoint.
        if (trigger == "PICKUP_SPELL")
        {
            // Reach checkpoint.
            _ReachCheckpoint();
        }
	}
	
    // Called when end animation is completed.
    private void _HandleEndAnimationCompleted()
    {
        // Move pacer back down to its starting height.
        _pacerHeight = -15f;

        // Trigger end of count down.
        _OnCountDownComplete(_gameController);
    }

    // Return pacer height.
    private float _GetPacerHeight()
    {
        return _pacerHeightModel.value;
    }

    // Set pacer height.
    private void _SetPacerHeight(float value)
    {
        _pacerHeightModel.value = value;
    }
}
