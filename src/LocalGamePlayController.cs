/*
 * Runs the local single-player building loop. One falling brick at a time is spawned and steered
 * through BrickControl. It joins the tower on its first collision, or is discarded once it sinks
 * below the camera, and a spell container is kept in play for the tower to collect. Dependencies
 * arrive through the Set methods and must be in place before Enable, because _Init builds the
 * brick, spell and wind controllers from them and wires the tower events. Spawning is
 * asynchronous: _SpawnBrick requests a Brick, and only _HandleBrickInitialized promotes it to the
 * current brick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalGamePlayController : AbstractGamePlayController, IWizardInjectable, ISpellPickerInjectable, ISpellContainerSpawnerInjectable,
                                       IBrickPickerInjectable, ITowerPartRemoveCheckerInjectable, IBrickRemoveOffsetInjectable, IGameControllerInjectable,
                                       INudgeSnapAllowedInjectable, IBrickPackInjectable
{
    /// <summary>
    /// Supplies the regular sequence of brick names; the name it chose ahead is kept in _nextBrick,
    /// so the upcoming brick is known before it spawns.
    /// </summary>
    protected IBrickPicker _brickNamePicker;
    /// <summary>
    /// Created in _Init over the three mystery names and independent of _brickNamePicker, so
    /// drawing a mystery brick does not change the regular sequence.
    /// </summary>
    private IBrickPicker _mysteryBrickNamePicker;
    protected BrickControl _brickControl;
    private SpellControl _spellControl;
    private SpellContainerSpawner _spellContainerSpawner;
    private AbstractSpellPicker _spellPicker;
    private WindController _windController;
    /// <summary>
    /// Distance a spell container may sit below the tower height before it counts as left behind.
    /// With a tower height of 20, a container whose top is under 14 is replaced.
    /// </summary>
    private const float _AMOUNT_BELOW_TOWER_TOP = 6.0f;

    private GameActionHandler _gameActionHandler;
    private LineSpellContainer _currentSpellContainer;
    protected AbstractWizard _wizard;
    protected WizardHUD _wizardHUD;

    private bool _paused = false;
    private bool _brickSpawningAllowed = true;

    private TowerPartRemoveChecker _towerPartRemoveChecker;

    private float _brickRemoveOffset = 0f;
    /// <summary>
    /// Brick whose world object has been requested but has not finished initialising;
    /// _HandleBrickInitialized moves it into _currentBrick.
    /// </summary>
    private Brick _requestedBrick;
    /// <summary>
    /// Set by _SpawnBrick when the new brick takes the place of the falling one, so the initialise
    /// handler does not count it in bricksSpawned.
    /// </summary>
    private bool _replaceCurrentBrick = false;
    /// <summary>
    /// Cloned modifiers waiting for the requested brick to finish initialising; cleared at each new
    /// request and after they are applied.
    /// </summary>
    private List<AbstractBrickModifier> _pendingModifiers = new List<AbstractBrickModifier>();

    /// <summary>
    /// Kept in the shared game data rather than a field, so other readers of _gameData see the
    /// upcoming brick name.
    /// </summary>
    private string _nextBrick
    {
        get { return _gameData.nextBrick.value; }
        set { _gameData.nextBrick.value = value; }
    }

    private string _gameControllerId;

    private bool _nudgeSnapAllowed = true;
    private string _brickPack;

    public LocalGamePlayController(bool cleanupMusicVolume = true)
        : base(cleanupMusicVolume)
    {
    }

    public int numActions
    {
        // Returns -1 when no action handler exists, which is before Enable or after Disable.
        get { return _gameActionHandler != null ? _gameActionHandler.numActions : -1; }
    }

    public override void Enable(string prevStateName, object data = null)
    {
        // _Init runs before base.Enable so the controllers and tower handlers exist before the
        // base class starts the state.
        _Init();

        base.Enable(prevStateName, data);
    }

    protected virtual void _Init()
    {
        // Turned back on at every enable because Disable and DisableBrickSpawning turn spawning
        // off.
        _brickSpawningAllowed = true;

        _mysteryBrickNamePicker = new RandomBagBrickNamePicker(new string[] { "BRICK_MYSTERY_01", "BRICK_MYSTERY_02", "BRICK_MYSTERY_03" });

        DataModelString spellDataModel = _gameModel.GetDataModel<DataModelString>("SPELL");
        DataModelString spellDarkDataModel = _gameModel.GetDataModel<DataModelString>("SPELL_DARK");

        // _nudgeSnapAllowed is read only here, so SetNudgeSnapAllowed must be called before Enable
        // to take effect.
        _brickControl = new BrickControl(_gameModel.GetDataModel<DataModelFloat>("DROP_SPEED"), _gameSetupModel.brickHorizontalMoveLimit, _nudgeSnapAllowed);
        _brickControl.rotated += _HandleBrickRotated;
        _brickControl.nudge += _HandleBrickNudged;

        _spellControl = new SpellControl(spellDataModel, spellDarkDataModel, _spellPicker);
        _spellControl.cast += _HandleSpellCast;

        // The handler takes the PLAYER model and both controls. Disable calls Cleanup on it and
        // drops it, which makes numActions return -1.
        _gameActionHandler = new GameActionHandler(_gameModel.GetDataModel<DataModelString>("PLAYER"), _brickControl, _spellControl);

        // The checker injected through SetTowerPartRemoveChecker is handed to the tower here, so
        // it has to be set beforehand.
        _tower.towerPartRemoveChecker = _towerPartRemoveChecker;
        _tower.towerPartAdded += _HandleBrickAdded;
        _tower.towerPartRemoved += _HandleBrickLost;
        _tower.towerPartSplash += _HandleBrickSplash;

        // _spellContainerSpawner is used without a null check, so SetSpellContainerSpawner is
        // required before Enable.
        _spellContainerSpawner.Init(_spellCollecterContainer);

        if (_hud != null)
        {
            _hud.Show(false);
        }

        _wizard.animationController.Cheer();

        _wizardHUD = new WizardHUD(_wizard, _gameModel, false);
        _wizardHUD.SetControllerId(_gameControllerId);

        DataModelFloat windStrengthMaxModel = _gameModel.GetDataModel<DataModelFloat>("WIND_STRENGTH_MAX");
        DataModelFloat windStrengthMinModel = _gameModel.GetDataModel<DataModelFloat>("WIND_STRENGTH_MIN");
        DataModelInt randomWindDirModel = _gameModel.GetDataModel<DataModelInt>("RANDOM_WIND_DIR");
        // Wind limits and direction are passed as plain values read once, so later changes to
        // these models do not reach the running WindController.
        _windController = new WindController(_gameWorldContainer, _tower, windStrengthMaxModel.value, windStrengthMinModel.value, randomWindDirModel.value);
    }

    public override void Disable(string nextStateName)
    {
        // Disable expects Enable to have run, since _gameActionHandler and _wizardHUD are used
        // without null checks.
        _gameActionHandler.Cleanup();
        _gameActionHandler = null;

        _wizardHUD.Hide();

        if (_spellPicker != null)
        {
            _spellPicker.Stop();
        }

        if (_currentSpellContainer != null)
        {
            _currentSpellContainer.Cleanup();
            _currentSpellContainer = null;
        }

        // The falling brick is removed without counting as lost. Spawning is then blocked, so a
        // later call into _SpawnBrick returns early.
        _CleanupCurrentBrick();
        _currentBrick = null;
        _brickSpawningAllowed = false;

        if (_spellControl != null)
        {
            _spellControl.cast -= _HandleSpellCast;
        }

        if (_tower != null)
        {
            _tower.towerPartAdded -= _HandleBrickAdded;
            _tower.towerPartRemoved -= _HandleBrickLost;
            _tower.towerPartSplash -= _HandleBrickSplash;
        }

        // A brick still loading is unhooked before removal, so its init can no longer promote it
        // to the current brick.
        if (_requestedBrick != null)
        {
            _requestedBrick.init -= _HandleBrickInitialized;
            _requestedBrick.Remove(false);
            _requestedBrick = null;
        }

        if (_brickControl != null)
        {
            _brickControl.rotated -= _HandleBrickRotated;
	        _brickControl.nudge -= _HandleBrickNudged;
        }

        base.Disable(nextStateName);
    }

    /// <summary>
    /// Unhooks and removes the falling brick but leaves the _currentBrick field set; callers null
    /// it themselves or leave that to _SpawnBrick. countAsBrickLost is passed on to Brick.Remove.
    /// </summary>
    private void _CleanupCurrentBrick(bool countAsBrickLost = false)
    {
        if (_currentBrick != null)
        {
            _currentBrick.collisionEnter -= _HandleBrickCollision;
            _currentBrick.brickRotated -= _HandleBrickRotated;
            _currentBrick.Remove(countAsBrickLost);
        }
    }

    public void SetBrickPack(string brickPack)
    {
        _brickPack = brickPack;
    }

    public void SetSpellContainerSpawner(SpellContainerSpawner spellContainerSpawner)
    {
        _spellContainerSpawner = spellContainerSpawner;
    }

    public void SetBrickPicker(IBrickPicker brickPicker)
    {
        _brickNamePicker = brickPicker;
    }

    public void SetTowerPartRemoveChecker(TowerPartRemoveChecker towerPartRemoveChecker)
    {
        _towerPartRemoveChecker = towerPartRemoveChecker;
    }

    public void SetBrickRemoveOffset(float brickRemoveOffset)
    {
        _brickRemoveOffset = brickRemoveOffset;
    }

    public void SetWizard(AbstractWizard wizard)
    {
        _wizard = wizard;
    }

    public void SetSpellPicker(AbstractSpellPicker spellPicker)
    {
        _spellPicker = spellPicker;
    }

    /// <summary>
    /// Only the controller's id is kept; _Init hands it to the WizardHUD.
    /// </summary>
    public void SetGameController(AbstractGameController gameController)
    {
        _gameControllerId = gameController.id;
    }

    public void SetNudgeSnapAllowed(bool nudgeSnapAllowed)
    {
        _nudgeSnapAllowed = nudgeSnapAllowed;
    }

    public override void StartGame()
    {
        base.StartGame();
        _SpawnSpellContainer();

        // The next brick will be null when debugging in one of the puzzle/challenge states.
        if (_nextBrick == null)
        {
            _nextBrick = _brickNamePicker.ChooseBrick();
        }

        _SpawnBrick();
    }

    public override void FixedUpdate()
    {
        // Physics for the tower and wind is stepped here rather than in _Update, so it keeps
        // running while _paused is set.
        _tower.FixedUpdate();
        _windController.FixedUpdate();
    }

    public void SpawnSpecialBrick()
    {
        // Passing a name swaps the falling brick for a mystery brick at the same position. With no
        // falling brick, the mystery brick spawns at the normal height and a new next brick is
        // drawn.
        _SpawnBrick(_mysteryBrickNamePicker.ChooseBrick());
    }

    public void SpawnBrick()
    {
        _SpawnBrick();
    }

    public void RespawnCurrentBrick()
    {
		if (_currentBrick == null)
        {
            return;
        }

        // Brick x and y are local to the game world container and are converted to world space, so
        // the same Brick object is requested again at its current spot with its own resource id.
        Vector3 position = _gameWorldContainer.transform.TransformPoint(new Vector3(_currentBrick.x, _currentBrick.y));
		string brickName = _currentBrick.resourceId;
		_OnWorldObjectRequest(_currentBrick, brickName, position, _brickContainer.layer);
    }

    public void RespawnSpellContainer()
    {
        if (_currentSpellContainer == null)
        {
            return;
        }

        _spellContainerSpawner.RespawnCurrentSpellContainer(_currentSpellContainer);
    }

    public void RespawnTempBricks()
    {
        // Only tower parts flagged with a temporary game object have their world object requested
        // again.
        foreach (Brick brick in _tower.towerParts)
        {
            if (brick.hasTempGameObject)
            {
                Vector3 position = _gameWorldContainer.transform.TransformPoint(new Vector3(brick.x, brick.y));
                string brickName = brick.resourceId;
                _OnWorldObjectRequest(brick, brickName, position, _brickContainer.layer);
            }
        }
    }

    public Brick ReplaceCurrentBrick(Brick brick)
    {
        // Removes the falling brick and reports the swap. It then spawns the given brick's
        // resource as a regular spawn through _nextBrick, and _SpawnBrick draws a fresh next name,
        // so the name queued before this call is dropped.
        _CleanupCurrentBrick();
        _OnReplaceBrick(_currentBrick, true);

        _nextBrick = brick.resourceId;
        _SpawnBrick();

        List<AbstractBrickModifier> modifiers = brick.GetModifiers<AbstractBrickModifier>();
        foreach (AbstractBrickModifier modifier in modifiers)
        {
            // Each modifier is cloned so the replacement does not share modifier state with the
            // source brick. A brick still loading gets them once it has finished init.
            AbstractBrickModifier clonedModifier = modifier.Clone();
            if (clonedModifier != null)
            {
                ((LocalGameController)_stateFlowController).Inject(clonedModifier);
            }
            if (_currentBrick != null)
            {
                _currentBrick.ApplyModifier(clonedModifier);
            }
            else
            {
                _pendingModifiers.Add(clonedModifier);
            }
        }

        // Returns whichever Brick holds the replacement: the current brick if it finished
        // initialising during the request, otherwise the one still loading.
        return _currentBrick ?? _requestedBrick;
    }

    public void RemoveCurrentBrick()
    {
        _CleanupCurrentBrick(true);
    }

    public bool HasCurrentBrick()
    {
        return _currentBrick != null;
    }

    public void Pause()
    {
        // The _paused flag makes Pause and Resume idempotent; DisableControl and ResumeControl act
        // on the controls directly and never touch the flag.
        if (!_paused)
        {
            _paused = true;
            DisableControl();
        }
    }

    public void Resume()
    {
        if (_paused)
        {
            _paused = false;
            ResumeControl();
        }
    }

    public void DisableControl()
    {
        _brickControl.Pause();
        _spellControl.Pause();
    }

    public void ResumeControl()
    {
        _brickControl.Resume(true);
        _spellControl.Resume();
    }

    public void DisableBrickSpawning()
    {
        // Spawning is stopped before bricks are removed, so _SpawnBrick returns early when it is
        // reached from a collision or a discard.
        _brickSpawningAllowed = false;

        if (_currentBrick != null)
        {
            _CleanupCurrentBrick();
            _currentBrick = null;
        }

        if (_requestedBrick != null)
        {
            _requestedBrick.init -= _HandleBrickInitialized;
            _requestedBrick.Remove(false);
            _requestedBrick = null;
        }
    }

    public void ResumeBrickSpawning()
    {
        _brickSpawningAllowed = true;
        _brickControl.Resume(false);
        _SpawnBrick();
    }

    #region Private
    protected override void _Update()
    {
        // While paused, nothing here runs, including the discard check and the tower data refresh;
        // FixedUpdate still steps physics.
        if (_paused)
        {
            return;
        }

        _brickControl.Update();

        if (_currentSpellContainer != null)
        {
            _currentSpellContainer.Update();
        }

        if (_spellPicker != null)
        {
            _spellPicker.Update();
        }

        _wizard.Update();

        // Discard line: the camera bottom, raised by the remove offset and lowered by the camera
        // offset. A bottom of -10, offset 2 and camera offset 3 give -11, so a brick whose top is
        // at -11.5 is discarded.
        float boundsBottom = _towerCamera.bottom + _brickRemoveOffset;
        if (_cameraOffsetModel != null)
        {
            boundsBottom -= _cameraOffsetModel.value;
        }
        if (_currentBrick != null && _currentBrick.top < boundsBottom)
        {
            // A discarded brick increments bricksDiscarded here and bricksDropped through
            // _HandleBrickLost, and a replacement is then spawned.
            _gameData.bricksDiscarded.value = _gameData.bricksDiscarded.value + 1;
            _HandleBrickLost(_currentBrick);
            RemoveCurrentBrick();
            _SpawnBrick();
        }

        // Check if a spell container has been left when the tower has grown.
        float towerHeight = _tower.height;
        // A collected container is left alone until _HandleCollectedAnimFinished spawns the next
        // one. A null container, for example when the spawner returned none, is requested again
        // each frame.
        if (_currentSpellContainer != null && _currentSpellContainer.collected == false)
        {
            if (_currentSpellContainer.GetTop() < towerHeight - _AMOUNT_BELOW_TOWER_TOP)
            {
                // Unhooked before respawning so the abandoned container can no longer trigger a
                // collection; _SpawnSpellContainer then cleans it up.
                _currentSpellContainer.collideWithTower -= _HandleSpellContainerCollected;
                _SpawnSpellContainer();
            }
        }
        else if (_currentSpellContainer == null)
        {
            _SpawnSpellContainer();
        }

        if (_wizardHUD != null)
        {
            _wizardHUD.Update();
        }

        _UpdateTowerData();
    }

    private void _UpdateTowerData()
    {
        _gameData.brickCount.value = _tower.brickCount;
        _gameData.towerHeight.value = _tower.height;
    }

    private void _SpawnBrick(string brickName = null)
    {
        // _OnPreBrickSpawn runs even when spawning is blocked.
        _OnPreBrickSpawn();

        if (!_brickSpawningAllowed)
        {
            return;
        }

        _replaceCurrentBrick = false;

        // There are three cases. No name uses the queued _nextBrick. A name given while a brick is
        // falling replaces that brick in place. A name given with no falling brick spawns at the
        // normal height.
        if (String.IsNullOrEmpty(brickName))
        {
            brickName = _nextBrick;
        }
        else if (_currentBrick != null)
        {
            _replaceCurrentBrick = true;
        }

        float y = GetBrickSpawnHeight();
        var position = new Vector3(0, y);

        // A replacement keeps the falling brick's local position and does not advance the queue;
        // every other spawn draws the next name from _brickNamePicker.
        if (_replaceCurrentBrick)
        {
            position = new Vector3(_currentBrick.x, _currentBrick.y);
            _CleanupCurrentBrick();
            _OnReplaceBrick(_currentBrick, false);
        }
        else
        {
            _nextBrick = _brickNamePicker.ChooseBrick();
        }

        // _currentBrick stays null until the requested brick initialises, so the control and the
        // collision handling have no brick in between.
        _currentBrick = null;

        if (!String.IsNullOrEmpty(brickName))
        {
            // Modifiers left from an earlier request are dropped; ReplaceCurrentBrick adds its
            // clones only after this call returns.
            _pendingModifiers.Clear();
            // Overwriting _requestedBrick means an earlier request that initialises later is
            // ignored, because _HandleBrickInitialized accepts only the brick currently requested.
            _requestedBrick = new Brick(brickName, _brickPack, _brickContainer);
            _requestedBrick.init += _HandleBrickInitialized;
            Vector3 spawnPosition = _gameWorldContainer.transform.TransformPoint(position);
            _OnWorldObjectRequest(_requestedBrick, brickName, spawnPosition, _brickContainer.layer);
        }
        else
        {
            // No more bricks or invalid, which can happen in puzzle/challenge.
            _gameModel.GetDataModel<DataModelString>("SPELL").value = null;

            if (_gameModel.ContainsDataModel("SPELL_DARK"))
            {
                _gameModel.GetDataModel<DataModelString>("SPELL_DARK").value = null;
            }

            // _currentBrick is null at this point, so the guide is cleared.
            _brickGuide.SetBrick(_currentBrick);
        }
    }

    private void _SpawnSpellContainer()
    {
        // No container is spawned without a picker or with an InvisibleSpellPicker.
        if (_spellPicker == null || _spellPicker is InvisibleSpellPicker)
        {
            return;
        }

        if (_currentSpellContainer != null)
        {
            _currentSpellContainer.Cleanup();
        }

        // The spawner may return null; _Update then asks again on the next frame.
        _currentSpellContainer = _spellContainerSpawner.SpawnSpellContainer();
        if (_currentSpellContainer != null)
        {
            _currentSpellContainer.collideWithTower += _HandleSpellContainerCollected;
        }
    }

    protected override void _Inject(IInjectable injectable)
    {
        // Each check is independent, so an object implementing several of these interfaces
        // receives every matching dependency.
        if (injectable is IBrickControlInjectable)
        {
            (injectable as IBrickControlInjectable).SetBrickControl(_brickControl);
        }

        if (injectable is ISpellControlInjectable)
        {
            (injectable as ISpellControlInjectable).SetSpellControl(_spellControl);
        }

        if (injectable is ILocalGameInjectable)
        {
            (injectable as ILocalGameInjectable).SetLocalGamePlayController(this);
        }
    }

    #region Handlers
    protected virtual void _HandleBrickInitialized(WorldObject worldObject)
    {
        // Unhooked first so each request is handled at most once, whether or not it is still the
        // requested brick.
        worldObject.init -= _HandleBrickInitialized;

        if (worldObject == _requestedBrick)
        {
            _currentBrick = _requestedBrick as Brick;
            _requestedBrick = null;

            _currentBrick.gameWorldTransform = _brickContainer.transform;

            // From here the brick is the falling one: it is tagged, hooked for collision and
            // rotation, and handed to the control and the guide.
            _currentBrick.SetTag(TagConstants.currentBricksTag);
            _currentBrick.collisionEnter += _HandleBrickCollision;
	        _currentBrick.brickRotated += _HandleBrickRotated;

            _brickControl.SetBrick(_currentBrick);
            _brickGuide.SetBrick(_currentBrick);

            // Modifiers queued by ReplaceCurrentBrick while the brick was loading are applied now
            // that it exists.
            foreach (AbstractBrickModifier pendingModifier in _pendingModifiers)
            {
                _currentBrick.ApplyModifier(pendingModifier);
            }
            _pendingModifiers.Clear();

            if (!_replaceCurrentBrick)
            {
                _gameData.bricksSpawned.value++;
            }

            _OnBrickSpawned(_currentBrick);
        }
    }

    private void _HandleBrickCollision(Brick brick, Collision2D collision)
    {
        // Cleared first so the brick being placed stops being the falling one; its first collision
        // of any kind places it.
        _currentBrick = null;
        brick.collisionEnter -= _HandleBrickCollision;
        brick.brickRotated -= _HandleBrickRotated;

        _OnPlaceBrick(brick);
        _gameData.bricksPlaced.value++;
        if (_user != null)
        {
            _user.gameStats.bricksPlaced.value++;
        }

        // The brick loses the current-brick tag and becomes physical before it joins the tower.
        brick.SetTag(TagConstants.undefinedTag);
        brick.MakePhysical();
        _tower.AddTowerPart(brick);
        _UpdateTowerData();

        _SpawnBrick();
    }

    private void _HandleSpellContainerCollected(LineSpellContainer spellContainer, Vector3 position)
    {
        _OnTrigger("PICKUP_SPELL");

        // Unhooked so one container triggers only one collection.
        spellContainer.collideWithTower -= _HandleSpellContainerCollected;

        _wizard.animationController.Cheer();

        spellContainer.collectedAnimationComplete += _HandleCollectedAnimComplete;
        spellContainer.collectedAnimationFinished += _HandleCollectedAnimFinished;

        if (_spellPicker != null)
        {
            _spellPicker.StartPicking();
        }

        if (_user != null)
        {
            _user.gameStats.spellsPickedUp.value++;
        }

        // The names come from the preview models; the dark spell is optional and is read only when
        // its model exists.
        string spellName = _gameModel.GetDataModel<DataModelString>("SPELL_PREVIEW").value;
        AbstractSpell spell = SpellManager.instance.GetSpell(spellName);
        AbstractSpell spellDark = null;

        if (_gameModel.ContainsDataModel("SPELL_DARK_PREVIEW"))
        {
            string spellDarkName = _gameModel.GetDataModel<DataModelString>("SPELL_DARK_PREVIEW").value;
            spellDark = SpellManager.instance.GetSpell(spellDarkName);
        }

        // A null dark name is passed when there is no dark spell.
        spellContainer.PlayCollectedAnimation(position, spell.name, spellDark != null ? spellDark.name : null);
    }

    private void _HandleCollectedAnimComplete(LineSpellContainer spellContainer, Vector3 position)
    {
        spellContainer.collectedAnimationComplete -= _HandleCollectedAnimComplete;
    }

    private void _HandleCollectedAnimFinished(LineSpellContainer spellContainer, Vector3 position)
    {
        // When the collected animation ends, picking is forced to finish and a new container
        // spawns in this one's place.
        spellContainer.collectedAnimationFinished -= _HandleCollectedAnimFinished;

        if (_spellPicker != null)
        {
            _spellPicker.ForceEnd();
        }

        _SpawnSpellContainer();
    }

    private void _HandleSpellCast(string spellName)
    {
        // spellsUsed keeps each spell name only once.
        if (_user != null && !_user.gameStats.spellsUsed.Contains(spellName))
        {
            _user.gameStats.spellsUsed.Add(spellName);
        }
        _OnSpellCast(spellName);
    }

    private void _HandleBrickAdded(TowerPart towerPart)
    {
        _UpdateTowerData();
    }

    /// <summary>
    /// Tower removals use the default countBrickLost of true, so each part lost from the tower adds
    /// to bricksDropped; only Bricks are reported to _OnLoseBrick.
    /// </summary>
    private void _HandleBrickLost(TowerPart towerPart, bool countBrickLost = true)
    {
        _UpdateTowerData();
        towerPart.SetTag("undefined");

        if (countBrickLost)
        {
            _gameData.bricksDropped.value++;

            if (towerPart is Brick)
            {
                _OnLoseBrick(towerPart as Brick);
            }
        }
    }

    private void _HandleBrickSplash(TowerPart towerPart)
    {
        if (towerPart is Brick)
        {
            _OnBrickSplash(towerPart as Brick);
        }
    }

	private void _HandleBrickNudged(Brick brick)
	{
		_OnNudgeBrick(brick);
	}

	private void _HandleBrickRotated(Brick brick, float amount)
	{
		_OnRotateBrick(brick, amount);
    }
    #endregion
    #endregion
}
