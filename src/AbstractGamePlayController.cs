/*
 * Base state controller for active play. The Set... methods receive the scene objects and models.
 * Enable reads the tower and spawn settings, prepares the brick guide, may enable the gameplay
 * rule, starts the game and raises enabled. UpdateController does nothing until the controller is
 * both initialized and started; after that it ticks the tower, tower camera, current brick, rule,
 * the subclass _Update hook and the brick guide, in that order. Subclasses report play events
 * through the protected _On... helpers, each of which raises its public event only when it has
 * subscribers. Disable tears down the guide, the current brick, the rule and, optionally, the
 * music.
 */
using UnityEngine;

public abstract class AbstractGamePlayController : AbstractStateController, IFixedUpdatable,ITrigger, IGameWorldInjectable, IBrickContainerInjectable, ISpellCollecterContainerInjectable, ITowerInjectable, IZoomableCameraInjectable, ITowerCameraInjectable, IGameDataInjectable, IGameModelInjectable, IGameSetupInjectable, IHUDInjectable, IBrickGuideInjectable, IUserInjectable, IGamePlayRuleInjectable, IInjector
{
	/// <summary>
	/// Signature of worldObjectRequest; _OnWorldObjectRequest passes its arguments through
	/// unchanged.
	/// </summary>
	public delegate void RequestDelegate( WorldObject worldObject, string resourceName, Vector3 position, int layer, int colliderLayer );

	public event System.Action<string> spellCast;
	public event System.Action<Brick> placeBrick;
	public event System.Action<Brick,float> rotateBrick;
	public event System.Action<Brick> nudgeBrick;
	public event System.Action<Brick> loseBrick;
	public event System.Action<Brick> brickSplash;
	public event System.Action<Brick,bool> replaceBrick;
	public event System.Action<Brick> loseCurrentBrick;
	public event System.Action<string> trigger;
    public event System.Action preSpawnBrick;
    public event System.Action<Brick> spawnBrick;
	public event System.Action enabled;

	public event RequestDelegate worldObjectRequest;

    /// <summary>
    /// Decides whether Disable stops the music and resets its volume to 1.
    /// </summary>
    public bool cleanupMusicVolume { get; protected set; }
	protected bool _initialized;
	protected bool _started;
    protected UnityEngine.GameObject _gameWorldContainer;
    protected UnityEngine.GameObject _brickContainer;
    protected UnityEngine.GameObject _spellCollecterContainer;
    protected Tower _tower;
	protected Brick _currentBrick;
	protected BrickGuide _brickGuide;
	protected AbstractHUD _hud;
	protected ZoomableCamera _zoomableCamera;
	protected AbstractTowerCamera _towerCamera;
	protected GameData _gameData;
	protected GameModel _gameModel;
	protected DataModelFloat _cameraOffsetModel;
	protected GameSetupModel _gameSetupModel;
	private float _maxTowerinScreen;
	private float _brickSpawnOffset;
	protected IUser _user;
	/// <summary>
	/// Gates only the rule's Enable and Disable calls; UpdateController updates the rule whenever
	/// one is set.
	/// </summary>
	protected bool _enableGamePlayRule = true;
	protected AbstractGamePlayRule _gamePlayRule;

	public AbstractGamePlayController( bool cleanupMusicVolumeIn = true )
	{
        cleanupMusicVolume = cleanupMusicVolumeIn;
	}

	public override void Enable( string prevStateName, object data = null )
	{
		// Read again on every Enable; GetBrickSpawnHeight uses both values.
		_maxTowerinScreen = Settings.game.maxTowerInScreen;
		_brickSpawnOffset = Settings.game.brickSpawnOffset;
		
		// _brickGuide and _towerCamera are used here, so they must be injected before Enable.
		// _initialized has to be true before StartGame, which throws otherwise.
		_brickGuide.Init( _gameWorldContainer, _towerCamera );
		_initialized = true;

		if ( _enableGamePlayRule && _gamePlayRule != null )
		{
			_gamePlayRule.Enable();
		}

		StartGame();

		_OnEnabled();
	}

	public override void Disable( string nextStateName )
	{
		_brickGuide.Cleanup();

		if ( _currentBrick != null )
		{
			// The reference is cleared so that a later Update or Inject cannot reach the removed
			// brick.
			_currentBrick.Remove( false );
			_currentBrick = null;
		}
		
		if ( _enableGamePlayRule && _gamePlayRule != null )
		{
			_gamePlayRule.Disable();
		}

		_CleanupMusicVolume();
	}

	/// <summary>
	/// Overrides should call this base version, since it is what sets _started and lets
	/// UpdateController run.
	/// </summary>
	public virtual void StartGame()
	{
		if (!_initialized)
		{
			throw new System.Exception("StartGame called without intializing the GameController first, call Init before starting the game!");
		}

		_started = true;
	}

	public override void UpdateController()
	{
		if (!_initialized || !_started)
		{
			return;
		}
		
		_tower.Update();
		_towerCamera.Update();

		if (_currentBrick != null)
		{
				_currentBrick.Update();
		}

		if (_gamePlayRule != null)
		{
			_gamePlayRule.Update();
		}

		
		// The subclass hook runs after the brick and the rule have updated, and before the brick
		// guide.
		_Update();

		if (_brickGuide != null)
		{
			_brickGuide.Update();
		}
	}

	public virtual void FixedUpdate()
	{

	}

	/// <summary>
	/// Spawns above whichever is higher, the screen limit or the tower. Example: maxTowerInScreen
	/// 30 with minBottom -5 gives 25, and a tower height of 40 wins, so 40 plus a spawn offset of 8
	/// gives 48. A camera offset of 3 then brings it to 45.
	/// </summary>
	public float GetBrickSpawnHeight()
	{
		float offset = 0;
		if ( _cameraOffsetModel != null )
		{
			offset = _cameraOffsetModel.value;
		}
		
		return Mathf.Max(_maxTowerinScreen + _towerCamera.minBottom, _tower.height) + _brickSpawnOffset - offset;
	}

	public void SetGameWorld(GameObject gameWorldContainer)
	{
		_gameWorldContainer = gameWorldContainer;
	}

	public void SetTower( Tower tower )
	{
		_tower = tower;
	}

	public void SetZoomableCamera( ZoomableCamera zoomableCamera )
	{
		_zoomableCamera = zoomableCamera;
	}

	public void SetTowerCamera( AbstractTowerCamera towerCamera )
	{
		_towerCamera = towerCamera;
	}

	/// <summary>
	/// Looks up the CAMERA_OFFSET model when present. If the model is null or lacks it,
	/// _cameraOffsetModel keeps whatever it held before.
	/// </summary>
	public void SetGameModel( GameModel gameModel)
	{
		_gameModel = gameModel;

		if ( _gameModel != null && _gameModel.ContainsDataModel("CAMERA_OFFSET") == true )
		{
			_cameraOffsetModel = _gameModel.GetDataModel<DataModelFloat>("CAMERA_OFFSET");
		}
	}

	public void SetHud( AbstractHUD hud )
	{
		_hud = hud;
	}

	public void SetBrickGuide( BrickGuide brickGuide )
	{
		_brickGuide = brickGuide;
	}

	public void SetGamePlayRule( AbstractGamePlayRule gamePlayRule )
	{
		_gamePlayRule = gamePlayRule;
	}

    public void SetBrickContainer(GameObject brickContainer)
    {
        _brickContainer = brickContainer;
    }

    public void SetSpellCollecterContainer(GameObject spellCollecterContainer)
    {
        _spellCollecterContainer = spellCollecterContainer;
    }

	public void SetGameData( GameData gameData )
	{
		_gameData = gameData;
	}

	public void SetGameSetup( GameSetupModel gameSetup )
	{
		_gameSetupModel = gameSetup;
	}
	
	public void SetUser( IUser user )
	{
		_user = user;
	}

	/// <summary>
	/// Passes the current brick (which may be null), this controller and the brick guide, then
	/// calls _Inject so subclasses can add more.
	/// </summary>
	public void Inject( IInjectable injectable )
	{
		if ( injectable is IBrickInjectable )
		{
			( (IBrickInjectable)injectable ).SetBrick( _currentBrick );
		}

		if ( injectable is IGamePlayControllerInjectable )
		{ 
			( (IGamePlayControllerInjectable)injectable ).SetGamePlayController( this );
		}

		if ( injectable is IBrickGuideInjectable )
		{
			( (IBrickGuideInjectable)injectable ).SetBrickGuide( _brickGuide );
		}

		_Inject( injectable );
	}

	protected virtual void _Update()
	{

	}

	protected virtual void _Inject( IInjectable injectable )
	{

	}

	/// <summary>
	/// Requires the state flow controller to be an AbstractGameController; it moves to FINISH and
	/// passes the tower height as the state data.
	/// </summary>
	protected virtual void _FinishGame()
	{
		var controller = (AbstractGameController)_stateFlowController;

        controller.stateMachine.ChangeState("FINISH", _tower.height);
	}

	/// <summary>
	/// The volume tween is killed before the volume is set to 1, so a running tween cannot change
	/// it afterwards.
	/// </summary>
	private void _CleanupMusicVolume()
	{
		if ( cleanupMusicVolume == true )
		{
			MonoBehaviourSingleton<AudioManager>.instance.StopMusic();
			MonoBehaviourSingleton<AudioManager>.instance.KillMusicVolumeTween();
			MonoBehaviourSingleton<AudioManager>.instance.musicVolume = 1.0f;
		}
	}
	
	protected void _OnBrickSpawned( Brick brick )
	{
		if ( spawnBrick != null )
		{
			spawnBrick( brick );
		}
	}

	protected void _OnPreBrickSpawn()
	{
		if ( preSpawnBrick != null )
		{
			preSpawnBrick();
		}
	}

	protected void _OnSpellCast( string spellName )
	{
		if ( spellCast != null )
		{
			spellCast( spellName );
		}
	}

	protected void _OnPlaceBrick( Brick brick )
	{
		if ( placeBrick != null )
		{
			placeBrick( brick );
		}
	}

	protected void _OnRotateBrick( Brick brick, float amount )
	{
		if ( rotateBrick != null )
		{
			rotateBrick( brick, amount );
		}
	}

	protected void _OnNudgeBrick( Brick brick )
	{
		if ( nudgeBrick != null )
		{
			nudgeBrick( brick );
		}
	}


	protected void _OnBrickSplash( Brick brick )
	{
		if ( brickSplash != null )
		{
			brickSplash( brick );
		}
	}

	protected void _OnLoseBrick( Brick brick )
	{
		if ( loseBrick != null )
		{
			loseBrick( brick );
		}
	}

	protected void _OnReplaceBrick( Brick brick, bool forced = false )
	{
		if ( replaceBrick != null )
		{
			replaceBrick( brick, forced );
		}
	}

	protected void _OnLoseCurrentBrick( Brick brick )
	{
		if ( loseCurrentBrick != null )
		{
			loseCurrentBrick( brick );
		}
	}

	protected void _OnTrigger( string triggerName )
	{
		if ( trigger != null )
		{
			trigger( triggerName );
		}
	}

	protected void _OnWorldObjectRequest( WorldObject worldObject, string resourceName, Vector3 position, int layer, int colliderLayer = -2 )
	{
		if (worldObjectRequest != null)
		{
			worldObjectRequest( worldObject, resourceName, position, layer, colliderLayer );
		}
	}

	protected void _OnEnabled()
	{
		if ( enabled != null )
		{
			enabled();
		}
	}

	/// <summary>
	/// _user must be set, since its gameStats counter is incremented directly.
	/// </summary>
	protected void _HandleBrickRotated()
	{
		_user.gameStats.numberOfRotates.value++;
	}
}
