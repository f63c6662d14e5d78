using UnityEngine;
using DG.Tweening;

// This play controller is specifically designed for the Debug Endless Puzzle game mode.
public class EndlessPuzzleGameModePlayController : SinglePlayerGameModePlayController, ITowerInjectable, IGameWorldInjectable, IBackgroundsInjectable, ISpellPickerInjectable
{
    // Create constants.
    private const int _MAX_BRICK_COUNT_PER_LEVEL = 26;
    /// <summary>
    /// Each level adds 6 + 2 × level bricks to the target, capped at 26, so level 1 adds 8, level 2
    /// adds 10, and from level 10 on it adds 26.
    /// </summary>
    private const int _BASE_TARGET_BRICKS_INCREASE = 6;
    private const int _ADDITIONAL_TARGET_BRICKS_INCREASE = 2;
    private const float _BASE_TARGET_HEIGHT_INCREASE = 4f;
    private const float _MOVE_UP_TIME = 0.5f;
    private const float _MOVE_UP_DELAY = 0.3f;
    private const float _DELAY_PER_OBSTACLE = 0.1f;
    /// <summary>
    /// Pause after the last obstacle spawns, before the end-of-level step runs and brick spawning
    /// resumes.
    /// </summary>
    private const float _RESUME_DELAY = 0.3f;

    // Create private Instance Variables.
    private int _level;
    private Tower _tower;
    private GameObject _gameWorldContainer;
    private DesertMultiplayerLaserBackground _laserBackground;
    private EffectRunner _effectRunner;
    /// <summary>
    /// Stops _CheckGamePlayRules from queuing a second level-up while one is still running; it is
    /// set in _StartLevelUp and cleared only in _EndLevelUp.
    /// </summary>
    private bool _levelUpStarted;
    /// <summary>
    /// Runs last in the level-up flow. The guide-hide effect depends on it, and _SpawnBlocks queues
    /// it after the obstacles.
    /// </summary>
    private DelegateEffect _endFlowEffect;
    private InvisibleSpellPicker _invisibleSpellPicker;
    private DataModelInt _bricksZappedModel;
    private DataModelInt _bricksUsedModel;

	// Constructor
	public EndlessPuzzleGameModePlayController(DataModelFloat timeModel, DataModelFloat highestTowerModel, DataModelFloat lowestTowerModel) : base(timeModel, highestTowerModel, lowestTowerModel)
    {
		// Create EffectRunner to handle animations and create event handlers.
		_effectRunner = new EffectRunner();
		// Every effect passes through this hook before it starts, so effects that need game
		// objects get them from the first game controller.
		_effectRunner.preStart += _HandleEffectPreStart;

        // Initialize data models.
        _bricksZappedModel = null;
        _bricksUsedModel = null;
    }
	
    // Release resources.
    public override void Cleanup()
    {
        // Call base logic.
        base.Cleanup();

        // Kill tweens for this object.
        DoTweenUtil.CleanupTweens(this);
		
		// If _effectRunner exists, do cleanup.
		if (_effectRunner != null)
		{
			// Remove handler.
			_effectRunner.preStart -= _HandleEffectPreStart;

			// Cleanup.
			_effectRunner.Cleanup();
		}

        // Remove event handlers.
        if (_bricksUsedModel != null)
        {
            _bricksUsedModel.valueChanged -= _HandleBricksUsedChanged;
        }
        if (_bricksZappedModel != null)
        {
            _bricksZappedModel.valueChanged -= _HandleBricksZappedChanged;
        }
        _bricksZappedModel = null;
        _bricksUsedModel = null;
    }

    // Identify necessary backgrounds.
    public void SetBackgrounds(AbstractBackground[] backgrounds)
    {
        foreach (AbstractBackground background in backgrounds)
        {
            if (background is DesertMultiplayerLaserBackground)
            {
                _laserBackground = background as DesertMultiplayerLaserBackground;
            }
        }
    }
	
	// Allow for updating the EffectRunner.
    public override void UpdateController()
    {
        // Call base logic.
        base.UpdateController();

        // Update EffectRunner.
        if (_effectRunner != null)
        {
            _effectRunner.Update();
        }
    }

    // Identify the tower.
    public void SetTower(Tower tower)
    {
        _tower = tower;
    }

    // Identify the game world.
    public void SetGameWorld(GameObject gameWorldContainer)
    {
        _gameWorldContainer = gameWorldContainer;
    }

    // Identify invisible spell picker.
    public void SetSpellPicker(AbstractSpellPicker spellPicker)
    {
        _invisibleSpellPicker = spellPicker as InvisibleSpellPicker;
    }

    // Check if bricks need to be spawned, and start the process.
    protected override void _CheckGamePlayRules()
    {
        // Do base behaviour.
        base._CheckGamePlayRules();

        // Get game model.
        GameModel model = _gameModels[_gameControllers[0].id];

        // Get tower height.
        TowerHeightModel towerHeightModel = model.GetDataModel("TOWER_HEIGHT") as TowerHeightModel;

        // Set tower height models.
        _highestTowerModel.value = towerHeightModel.value;
        // This mode has one tower, so the highest and lowest tower values are always the same.
        _lowestTowerModel.value = towerHeightModel.value;

        // Get bricks zapped model if not already retrieved and attach event handler.
        if (_bricksZappedModel == null)
        {
            // Fetched and subscribed once per controller; Cleanup unsubscribes and nulls it, so
            // the next rules check fetches it again.
            _bricksZappedModel = model.GetDataModel<DataModelInt>("BRICKS_ZAPPED");
            _bricksZappedModel.valueChanged += _HandleBricksZappedChanged;
        }

        // If there are bricks currently zapped, but no countdown, start countdown.
        if (_bricksZappedModel.value > 0 && !_CountdownStarted(_gameControllers[0]))
        {
            (_gameControllers[0] as LocalGameController).brickSpawningActive = false;
            // While any brick is zapped, spawning is off and a countdown runs for the single
            // player, unless one is already running.
            _StartCountDown(_gameControllers[0], true, false);
        }

        // Get bricks used model if not already retrieved and attach event handler.
        if (_bricksUsedModel == null)
        {
            _bricksUsedModel = model.GetDataModel<DataModelInt>("BRICKS_USED");
            _bricksUsedModel.valueChanged += _HandleBricksUsedChanged;
        }

        // Get target bricks model.
        DataModelInt targetBricksModel = model.GetDataModel<DataModelInt>("TARGET_BRICKS");

        // Check if level up is possible and level up hasn't begun.
        if (!_levelUpStarted && _bricksUsedModel.value >= targetBricksModel.value && _bricksZappedModel.value == 0)
        {
            // Let EffectRunner handle level up.
            _endFlowEffect = new DelegateEffect(_EndLevelUp);

            // Hide guide tile animations.
            SetGuideInvisibleEffect setGuideInvisibleEffect = new SetGuideInvisibleEffect();
            // The guide stays hidden until the end-of-level effect finishes, which happens only
            // after all obstacles have spawned.
            setGuideInvisibleEffect.AddDependeeEffect(_endFlowEffect);
            _effectRunner.AddEffect(setGuideInvisibleEffect);

            // Start level up.
            _effectRunner.AddEffect(new DelegateEffect(_StartLevelUp));

            // Delay.
            _effectRunner.AddEffect(new DelayEffect(_MOVE_UP_DELAY, true));

            // Move target up.
            _effectRunner.AddEffect(new DelegateEffect(_MoveTargetUp));
        }
    }

    // Level up.
    private void _StartLevelUp()
    {
        _level++;
        _levelUpStarted = true;
        _gameControllers[0].DisableBrickSpawning();
    }

    // Move target up, allowing more bricks to spawn.
    private void _MoveTargetUp()
    {
        // If a brick was zapped during the delay, the target does not move yet; this step is
        // retried after a delay until no brick is zapped.
        if (_bricksZappedModel.value == 0)
        {
            GameModel model = _gameModels[_gameControllers[0].id];
            DataModelInt brickLeftModel = model.GetDataModel<DataModelInt>("BRICK_LEFT");
            DataModelInt targetBricksModel = model.GetDataModel<DataModelInt>("TARGET_BRICKS");
            DataModelFloat targetHeightModel = model.GetDataModel<DataModelFloat>("TARGET_HEIGHT");
            MaximumHeightGamePlayRule maximumHeightGamePlayRule = _gameControllers[0].gamePlayRule as MaximumHeightGamePlayRule;

			// Play sfx.
			new LocalAudioEffect(AudioName.MOVE_LASER_ + Random.Range(1, 4), 1f, 0f, 1f, false, false, true).Start();

            // Move target up.
            DoTweenUtil.AddTween(this, DOTween.To(() => targetHeightModel.value, x => targetHeightModel.value = x, targetHeightModel.value + _BASE_TARGET_HEIGHT_INCREASE, _MOVE_UP_TIME));
            // The height limit rises by the same 4 units as the visible target. Obstacle spawning
            // starts only when this tween completes, so obstacles are placed against the new
            // target height.
            DoTweenUtil.AddTween(this, DOTween.To(() => maximumHeightGamePlayRule.maxY, x => maximumHeightGamePlayRule.maxY = x, maximumHeightGamePlayRule.maxY + _BASE_TARGET_HEIGHT_INCREASE, _MOVE_UP_TIME).OnComplete(_HandleMoveUpComplete));

            // Set brick left and target bricks.
            brickLeftModel.value = Mathf.Min(_MAX_BRICK_COUNT_PER_LEVEL, _BASE_TARGET_BRICKS_INCREASE + (_ADDITIONAL_TARGET_BRICKS_INCREASE * _level));
            // The target is cumulative, so it keeps growing against the running total in
            // BRICKS_USED.
            targetBricksModel.value += Mathf.Min(_MAX_BRICK_COUNT_PER_LEVEL, _BASE_TARGET_BRICKS_INCREASE + (_ADDITIONAL_TARGET_BRICKS_INCREASE * _level));
        }
        else
        {
            _effectRunner.AddEffect(new DelayEffect(_MOVE_UP_DELAY, true));
            _effectRunner.AddEffect(new DelegateEffect(_MoveTargetUp));
        }
    }

    // Spawn blocks in random locations.
    private void _SpawnBlocks()
    {
        // Ensure previous level's bricks are all zapped.
        if (_bricksZappedModel.value == 0)
        {
            // Get game model.
            GameModel model = _gameModels[_gameControllers[0].id];

            // Get models.
            DataModelFloat towerHeightModel = model.GetDataModel<DataModelFloat>("TOWER_HEIGHT");
            DataModelFloat targetHeightModel = model.GetDataModel<DataModelFloat>("TARGET_HEIGHT");
            DataModelFloat cameraOffset = model.GetDataModel<DataModelFloat>("CAMERA_OFFSET");

            // Generate random locations.
            Vector3[] positions = PuzzleObstaclePositionGenerator.GeneratePositions(towerHeightModel.value, targetHeightModel.value, cameraOffset.value);

            // Use EffectRunner to control spawning of blocks.
            foreach (Vector3 position in positions)
            {
                // Each obstacle waits 0.1 s before it spawns, so the obstacles appear one after
                // another rather than all at once.
                _effectRunner.AddEffect(new DelayEffect(_DELAY_PER_OBSTACLE, true));
				_effectRunner.AddEffect(new LocalAudioEffect(AudioName.SPAWN_PUZZLE_BLOCK_ + Random.Range(1, 4), 1f, 0f, 1f, false, false, false));
                _effectRunner.AddEffect(new SpawnPuzzleObstacleEffect(_gameControllers[0], _tower, _gameWorldContainer, position));
            }

            // Delay.
            _effectRunner.AddEffect(new DelayEffect(_RESUME_DELAY, true));

            // End flow.
            _effectRunner.AddEffect(_endFlowEffect);
        }
        else
        {
            _effectRunner.AddEffect(new DelayEffect(_MOVE_UP_DELAY, true));
            _effectRunner.AddEffect(new DelegateEffect(_SpawnBlocks));
        }
    }

    // End level up.
    private void _EndLevelUp()
    {
        // Spawning and the spell picker resume only once nothing is zapped; otherwise this step
        // is retried after a delay.
        if (_bricksZappedModel.value == 0)
        {
			// Play SFX.
			MonoBehaviourSingleton<AudioManager>.instance.PlaySfx("SFX_LASER_START");

			// Play zap animation.
			_laserBackground.AnimateZap();
			
			_gameControllers[0].EnableBrickSpawning();
            _levelUpStarted = false;
            // The picker is started and ended immediately, so no visible picking step takes place.
            _invisibleSpellPicker.StartPicking();
            _invisibleSpellPicker.ForceEnd();
        }
        else
        {
            _effectRunner.AddEffect(new DelayEffect(_RESUME_DELAY, true));
            _effectRunner.AddEffect(new DelegateEffect(_EndLevelUp));
        }
    }
	
    // Called when move up is completed.
    private void _HandleMoveUpComplete()
    {
        // Spawn blocks.
        _SpawnBlocks();
    }
	
	// Called when an effect is starting.
	private void _HandleEffectPreStart(AbstractEffect effect)
	{
        // Inject IInjectables.
        if (effect is IInjectable)
        {
            _gameControllers[0].Inject((IInjectable)effect);
        }
	}

    // Handle bricks used value change.
    private void _HandleBricksUsedChanged(int newValue, int oldValue)
    {
        // Only increases animate; resets and decreases stay silent.
        if(newValue > oldValue)
        {
            // Play zap animation.
            _laserBackground.AnimateZap();
        }
    }

    // Handle bricks zapped changed.
    private void _HandleBricksZappedChanged(int newValue, int oldValue)
    {
        if (newValue > oldValue)
        {
            // Play zap animation.
            _laserBackground.AnimateZap();
        }
    }
}
