/*
 * Drives the roof stage that follows a build. One roof brick is spawned and steered by a
 * BrickControl that cannot rotate it. The roof counts as placed when it first collides or when it
 * falls below the camera. Placement starts a short timer, and its completion reports the tower
 * height to _OnRoofFinish. A rumble started at spawn is stopped on collision, on finish and in
 * Disable. Enable builds this state's own brick control and action handler, so SetInputActionLayer
 * has an effect only once the state is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalRoofController : AbstractRoofController, IWizardInjectable, IInputActionLayerInjectable
{
    private BrickControl _brickControl;
    private GameActionHandler _gameActionHandler;
    private AbstractWizard _wizard;

    /// <summary>
    /// Seconds between placing the roof and reporting the finished height, counted by _timer in
    /// _Update.
    /// </summary>
    private const float _ROOF_PHYSICS_DELAY = 0.7f;
    private Timer _timer;

    /// <summary>
    /// Euler z range, exclusive at both ends, that marks the roof as upside down: 170 or 180
    /// counts, 200 does not.
    /// </summary>
    private float _minUpsideDownAngle = 165;
    private float _maxUpsideDownAngle = 195;

    private string _roofResource;
    private Brick _roof;

	/// <summary>
	/// Handle returned by RumbleManager.StartRumble, kept so the descending rumble can be stopped
	/// later.
	/// </summary>
	private int _descendingRumble = 0;

	public LocalRoofController(string roofResource, bool hideHudOnFinish = true)
        : base(hideHudOnFinish)
    {
        _roofResource = roofResource;
    }

    public override void Enable(string prevStateName, object data = null)
    {
        // A fresh drop speed model holding the default setting, so the roof does not follow the
        // game's DROP_SPEED; no spell control is given to the action handler.
        var brickDropSpeedModel = new DataModelFloat();
        brickDropSpeedModel.value = Settings.game.brickDropSpeedDefault;        
        _brickControl = new BrickControl(brickDropSpeedModel, _gameSetupModel.brickHorizontalMoveLimit, false);
        _brickControl.nudge += _HandleBrickNudged;

        _gameActionHandler = new GameActionHandler(_gameModel.GetDataModel<DataModelString>("PLAYER"), _brickControl, null);

        _tower.StopPhysics();

        _wizard.SetWinner();

        base.Enable(prevStateName, data);
    }

    public override void Disable(string nextStateName)
    {
        _gameActionHandler.Cleanup();
        _gameActionHandler = null;

        if (_currentBrick != null)
        {
            _currentBrick.collisionEnter -= _HandleBrickCollision;
        }

        if (_timer != null)
        {
            _timer.complete -= _HandleRoofPlaced;
            _timer = null;
        }

        if (_brickControl != null)
        {
            _brickControl.nudge -= _HandleBrickNudged;
        }

	    if (RumbleManager.exists)
	    {
		    RumbleManager.instance.StopRumble(_descendingRumble);
	    }

        base.Disable(nextStateName);
    }

    public override void StartGame()
    {
        base.StartGame();
        _SpawnRoof();
    }

    public override void FixedUpdate()
    {
        _tower.FixedUpdate();
    }

    public void RespawnCurrentBrick()
    {
        if (_currentBrick == null)
        {
            return;
        }

        Vector3 position = _gameWorldContainer.transform.TransformPoint(new Vector3(_currentBrick.x, _currentBrick.y));
        string brickName = _currentBrick.resourceId;
        _OnWorldObjectRequest(_currentBrick, brickName, position, _brickContainer.layer);
    }

    public void SetWizard(AbstractWizard wizard)
    {
        _wizard = wizard;
    }

    public void SetInputActionLayer(InputActionLayer inputActionLayer)
    {
        if (_gameActionHandler != null)
        {
            _gameActionHandler.SetInputActionLayer(inputActionLayer);
        }
    }

    protected override void _Update()
    {
        _brickControl.Update();
        _wizard.Update();

        // The upside-down stat is set only once; after that the check is skipped.
        if (_roof != null && !_user.gameStats.roofUpsideDown.value)
        {
            if (Mathf.Abs(_roof.rotation.eulerAngles.z) > _minUpsideDownAngle)
            {
                if (Mathf.Abs(_roof.rotation.eulerAngles.z) < _maxUpsideDownAngle)
                {
                    _user.gameStats.roofUpsideDown.value = true;
                }
            }
        }

        // A roof that falls below the camera bottom is still reported as placed, then removed, and
        // the finish delay is started.
        float boundsBottom = _towerCamera.bottom;
        if (_currentBrick != null && _currentBrick.top < boundsBottom)
        {
            _currentBrick.collisionEnter -= _HandleBrickCollision;
            _OnPlaceBrick(_currentBrick);
            _OnRoofPlaced();
            _currentBrick.Remove(false);
            _StartRoofDelay();
        }

        _gameData.brickCount.value = _tower.brickCount;
        _gameData.towerHeight.value = _tower.height;

        if (_timer != null)
        {
            _timer.Update();
        }
    }

    private void _SpawnRoof()
    {
        float y = GetBrickSpawnHeight();
        var position = new Vector3(0, y);
        Brick roof = new Brick(_roofResource, _brickContainer);
        // Excluded from height calculations so the reported tower height does not include the
        // roof.
        roof.ignoreInHeightCalculations = true;
        roof.init += _HandleBrickInitialized;
        Vector3 spawnPosition = _gameWorldContainer.transform.TransformPoint(position);

	    // The rumble runs while the roof descends.
	    _descendingRumble = RumbleManager.instance.StartRumble(_user, 128, 0);
        _OnWorldObjectRequest(roof, _roofResource, spawnPosition, _brickContainer.layer);
    }

    protected override void _Inject(IInjectable injectable)
    {
        if (injectable is IBrickControlInjectable)
        {
            (injectable as IBrickControlInjectable).SetBrickControl(_brickControl);
        }
    }

    private void _StartRoofDelay()
    {
        _roof = _currentBrick;
        _currentBrick = null;
        // The timer is stepped in _Update, and _HandleRoofPlaced runs when it completes.
        _timer = new Timer(_ROOF_PHYSICS_DELAY);
        _timer.complete += _HandleRoofPlaced;
    }

    #region Handlers
    private void _HandleBrickInitialized(WorldObject worldObject)
    {
        worldObject.init -= _HandleBrickInitialized;
        _currentBrick = worldObject as Brick;
        _currentBrick.gameWorldTransform = _brickContainer.transform;
        _currentBrick.SetTag("currentBrick");
        _currentBrick.collisionEnter += _HandleBrickCollision;
        _brickControl.SetBrick(_currentBrick);

        // Prevent the roof being turned upside down.
        _brickControl.allowRotate = false;

        _brickGuide.SetBrick(_currentBrick);

        _OnRoofSpawned(_currentBrick);
    }

    private void _HandleBrickCollision(Brick brick, Collision2D collision)
    {
        brick.collisionEnter -= _HandleBrickCollision;
        brick.MakePhysical();
        _tower.AddTowerPart(brick);

	    RumbleManager.instance.StopRumble(_descendingRumble);
		
        _OnRoofPlaced();
        _OnPlaceBrick(_currentBrick);

        _StartRoofDelay();
    }

    private void _HandleBrickLost(TowerPart towerPart)
    {
        towerPart.SetTag("undefined");

	    RumbleManager.instance.StopRumble(_descendingRumble);
	}

    private void _HandleRoofPlaced(Timer timer)
    {
        _timer.complete -= _HandleRoofPlaced;
        _timer = null;

	    RumbleManager.instance.StopRumble(_descendingRumble);

        // The finished height is read from the TOWER_HEIGHT model and passed on as a one-element
        // array.
        var towerHeightModel = _gameModel.GetDataModel<TowerHeightModel>("TOWER_HEIGHT");
        _OnRoofFinish(new float[] { towerHeightModel.value });
    }

	private void _HandleBrickNudged(Brick brick)
	{
		_OnNudgeBrick(brick);
	}
    #endregion
}
