/*
 * Runs one player's board from setup to teardown. Init records the setup, builds the world
 * containers and cameras, then creates the tower and brick-effect container and injects the parts
 * a mode handed over beforehand. It then lets the subclass's _Init add its own parts and state
 * controllers, and wires handlers on the GAME and ROOF controllers and the curse spawner. The
 * board never switches state itself: each Start/GoTo call stamps a request on the timeline and
 * raises stateRequest, and the real change comes back through the state machine's stateChanged,
 * which is stamped again. Each tick advances the board clock and drives the mirrors, effects,
 * spell effects, brick effects and curses, each only in the states that use them. Inject is the
 * hub through which every part receives the board's shared objects before it is forwarded to the
 * main play controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One player's board. Init builds its game world (containers, camera with its background and
/// foreground mirrors, tower, game data), then the subclass adds the floor, wizard and one
/// controller per state: INTRO, GAME, FINISH_REQUESTED / WIN_REQUESTED, FINISH, ROOF, BASK.
/// State changes are asked for through stateRequest, which the game type answers. The board
/// injects what it holds into whatever it is handed (Inject), runs effects and spell effects, and
/// sends world objects to be spawned through worldObjectRequest.
/// </summary>
public abstract class AbstractGameController : StateMachineFlowController, IInjector, ISpellPickerInjectable
{
	/// <summary>
	/// First bound given to SetVerticalBounds in _CreateGameWorld; both bounds are lowered there by
	/// the floor height.
	/// </summary>
	private const float _MIN_CAMERA_HEIGHT = 41.53846f;
	/// <summary>
	/// Local z of the tower camera inside the camera container; with the far clip below, the camera
	/// renders out to local z 90 of the container.
	/// </summary>
	private const float _CAMERA_Z = -10f;
	private const float _CAMERA_FAR_CLIP = 100f;

	/// <summary>
	/// Raised only by _HandleGameFinished, which subclasses call.
	/// </summary>
	public event Action<AbstractGameController> gameFinished;
	/// <summary>
	/// Relayed from the ROOF controller's roofFinish; the tower values it carries are dropped here.
	/// </summary>
	public event Action<AbstractGameController> roofFinish;
	/// <summary>
	/// The data argument is what _OnStateRequest was given, e.g. the tower height for FINISH, 1 or
	/// 0 for ROOF, or a BaskStateData for BASK.
	/// </summary>
	public event Action<AbstractGameController, string, object> stateRequest;
	/// <summary>
	/// Relayed from the GAME play controller's spellCast with the spell's name.
	/// </summary>
	public event Action<AbstractGameController, string> spellCast;
	/// <summary>
	/// (board, world object, resource, world position, layer, collider layer, scale)
	/// </summary>
	public event Action<AbstractGameController, WorldObject, string, Vector3, int, int, Vector3> worldObjectRequest;
	/// <summary>
	/// (state, previous state)
	/// </summary>
	public event Action<string, string> stateChange;
	/// <summary>
	/// Raised when ready changes.
	/// </summary>
	public event Action statusChange;
	/// <summary>
	/// Relayed from the GAME play controller's placeBrick.
	/// </summary>
	public event Action<Brick> brickPlaced;
	/// <summary>
	/// Raised with the wave number when the world curse spawner starts a wave.
	/// </summary>
	public event Action<int> cursesActivated;
	/// <summary>
	/// The wave number the spawner reports is dropped.
	/// </summary>
	public event Action cursesDeactivated;

	/// <summary>
	/// Controllers a mode puts in place of this board's default ones, by state name; set before
	/// Init.
	/// </summary>
	public Dictionary<string, AbstractStateController> customStateControllers;
	/// <summary>
	/// Read when a part is injected, so it must be set before the parts that need it go through
	/// Inject.
	/// </summary>
	public string finishMessageResourceId;
	/// <summary>
	/// Maps a state name to brick effect types; _OnBrickSpawned creates each with
	/// Activator.CreateInstance, so a type needs a public parameterless constructor, and one that
	/// is not an AbstractBrickEffect is skipped.
	/// </summary>
	public Dictionary<string, Type[]> brickEffectTypesByState;

	/// <summary>
	/// May be set through gameModel before Init; otherwise Init creates one. Either way it is
	/// linked to _gameData in Init.
	/// </summary>
	protected GameModel _gameModel;
	/// <summary>
	/// Created in the constructor, so it exists for anything injected before Init.
	/// </summary>
	protected GameData _gameData;
	protected GameSetupModel _gameSetupModel;

	/// <summary>
	/// Root of the board's world, placed at the Init position on the board layer; every container
	/// hangs under it, so destroying it in _Cleanup removes them all.
	/// </summary>
	protected GameObject _gameWorldContainer;
	protected GameObject _brickContainer;
	protected GameObject _spellCollecterContainer;
	protected GameObject _cameraContainer;
	/// <summary>
	/// Both mirrors are built from the tower camera in _CreateGameWorld, each on a layer named by a
	/// prefix plus the 1-based board index, and updated every tick.
	/// </summary>
	protected MirrorCamera _backgroundCamera;
	protected MirrorCamera _foregroundCamera;

	/// <summary>
	/// Null until Init, so Inject skips ITowerInjectable for parts injected earlier.
	/// </summary>
	protected Tower _tower;
	/// <summary>
	/// Set by subclasses; while null, IsSpellEffectsAllowed looks only at finished, and wizard
	/// injection is skipped.
	/// </summary>
	protected AbstractWizard _wizard;
	/// <summary>
	/// Starts as an empty array, so ISceneryInjectable parts never get null unless a subclass
	/// assigns it.
	/// </summary>
	protected Scenery[] _scenery = new Scenery[0];
	/// <summary>
	/// Only a factory set before Init shifts the camera's vertical bounds by its height.
	/// </summary>
	protected FloorFactory _floorFactory;

	protected AbstractTowerCamera _towerCamera;
	protected BrickGuide _brickGuide;
	protected AbstractGamePlayRule _gamePlayRule;
	protected AbstractHUD _hud;
	protected AbstractBackground[] _backgrounds;
	protected AbstractSpellPicker _spellPicker;
	protected SpellContainerSpawner _spellContainerSpawner;
	protected AbstractWorldCurseSpawner _worldCurseSpawner;
	protected TowerPartRemoveChecker _towerPartRemoveChecker;
	/// <summary>
	/// Injected in Init like the remove checker, but Inject's ITowerPartRemoveCheckerInjectable
	/// branch only hands out _towerPartRemoveChecker.
	/// </summary>
	protected TowerPartRemoveChecker _brickDroppedChecker;
	protected InputActionLayer _inputActionLayer;
	/// <summary>
	/// One per board; updated only while the board is in GAME or ROOF.
	/// </summary>
	protected BrickEffectContainer _brickEffectContainer;

	protected string _brickPack;
	protected string _levelId;
	protected string _roofResource;
	protected int _worldId;
	/// <summary>
	/// The board's render layer: the tower camera culls everything else, and every container is put
	/// on it.
	/// </summary>
	protected int _layer;
	/// <summary>
	/// Used as the tower camera's depth and, plus one, as the mirror layer suffix.
	/// </summary>
	protected int _gameIndex;
	protected int _gameCount;
	protected string _wizardHeightModelName = GameDataModelName.TOWER_HEIGHT;
	protected bool _allowWizardMoveDownInBask = true;

	/// <summary>
	/// Holds effects added through AddEffect until each raises finish. It is iterated over copies
	/// because an effect may finish, and remove itself, while it is updated.
	/// </summary>
	private List<AbstractEffect> _effects = new List<AbstractEffect>();
	/// <summary>
	/// Runs spell effects one after another; its preStart hook injects each as it begins.
	/// </summary>
	private EffectRunner _spellEffectRunner;
	/// <summary>
	/// A single pipe shared by every IEffectPipeInjectable this board injects.
	/// </summary>
	private EffectPipe _effectPipe;
	/// <summary>
	/// Objects that gate ready; filled by _RegisterInitableWorldObject.
	/// </summary>
	private List<WorldObject> _initableWorldObjects = new List<WorldObject>();
	/// <summary>
	/// The wanted spawning state, kept even when no local play controller is active, and reapplied
	/// when GAME is entered.
	/// </summary>
	private bool _brickSpawningActive = true;
	/// <summary>
	/// Append-only list of (board time, state), holding both requests and actual changes. It stays
	/// in time order because currentTimestamp only grows, and GetStateAtTime's early break relies
	/// on that.
	/// </summary>
	private List<KeyValuePair<float, string>> _stateTimeline = new List<KeyValuePair<float, string>>();
	/// <summary>
	/// Set at the very end of Init; SetHud uses it to decide whether to inject at once.
	/// </summary>
	private bool _initialized;

	/// <summary>
	/// Everything built here is board-local and needed before Init: data, spell runner and pipe.
	/// The spell runner's preStart handler is attached now, so spell effects are injected whenever
	/// they start.
	/// </summary>
	public AbstractGameController(string idIn)
	{
		id = idIn;
		// Starts true, matching what _UpdateReady gives for an empty list, so no statusChange is
		// raised until a registered object is still waiting.
		ready = true;
		_gameData = new GameData();
		_spellEffectRunner = new EffectRunner();
		_spellEffectRunner.preStart += _HandleSpellEffectPreStart;
		_effectPipe = new EffectPipe();
	}

	/// <summary>
	/// Names the world container and is the key for the user lookup in Init.
	/// </summary>
	public string id { get; private set; }

	public int wizardId { get; private set; }

	/// <summary>
	/// Null when no UserManager exists or it has no user for this id. Inject then hands
	/// IUserInjectable a null and skips game stats.
	/// </summary>
	public IUser user { get; private set; }

	/// <summary>
	/// Null before Init; Inject guards both camera branches on it.
	/// </summary>
	public ZoomableCamera zoomableCamera { get; private set; }

	public IBrickPicker brickPicker { get; private set; }

	/// <summary>
	/// True once the board reached FINISH, ROOF or BASK.
	/// </summary>
	public bool finished { get; private set; }

	/// <summary>
	/// True when every world object the board waits for (floor, wizard) has its game object.
	/// </summary>
	public bool ready { get; private set; }

	public AbstractWizard wizard
	{
		get { return _wizard; }
	}

	/// <summary>
	/// Seconds the board has run since Init; the clock its state timeline is kept in.
	/// </summary>
	public float currentTimestamp { get; private set; }

	public GameModel gameModel
	{
		get { return _gameModel; }
		set { _gameModel = value; }
	}

	/// <summary>
	/// Write-only. It must be set before Init to be injected there and handed to
	/// ITowerCameraInjectable parts.
	/// </summary>
	public AbstractTowerCamera towerCamera
	{
		set { _towerCamera = value; }
	}

	public BrickGuide brickGuide
	{
		set { _brickGuide = value; }
	}

	public AbstractGamePlayRule gamePlayRule
	{
		get { return _gamePlayRule; }
		set { _gamePlayRule = value; }
	}

	/// <summary>
	/// False stops the board's brick spawning (the falling brick goes), true starts it again.
	/// </summary>
	public bool brickSpawningActive
	{
		// The equality guard makes repeated sets no-ops. Example: false set before GAME only
		// stores the flag, since no local play controller is active; entering GAME then calls
		// DisableBrickSpawning from _HandleBoardStateChanged.
		set
		{
			if (_brickSpawningActive == value)
			{
				return;
			}

			_brickSpawningActive = value;
			if (value)
			{
				EnableBrickSpawning();
			}
			else
			{
				DisableBrickSpawning();
			}
		}
	}

	#region Setup

	/// <summary>
	/// Meant to run once, after the mode's setters, because every call adds handlers again. Order:
	/// record the setup, model and user, build the world, make the tower, inject the pre-set parts,
	/// run _Init, inject the state controllers and curses, wire handlers, then settle ready.
	/// </summary>
	public void Init(GameSetupModel gameSetup, Vector3 position, Rect viewPort, int layer, int index, int wizardIdIn, string brickPack, string levelId, int count)
	{
		_gameSetupModel = gameSetup;
		_layer = layer;
		_gameIndex = index;
		wizardId = wizardIdIn;
		_brickPack = brickPack;
		_levelId = levelId;
		_gameCount = count;

		// A model set through gameModel before Init is kept rather than replaced.
		if (_gameModel == null)
		{
			_gameModel = new GameModel();
		}
		_gameData.LinkGameModel(_gameModel);

		if (MonoBehaviourSingleton<UserManager>.exists)
		{
			// Looked up by the board's id; stays null without the singleton.
			user = MonoBehaviourSingleton<UserManager>.instance.GetUserByControllerId(id);
		}

		// The world must exist before the injections below, since parts receive its containers and
		// cameras.
		_CreateGameWorld(position, viewPort);

		_tower = new Tower();
		_brickEffectContainer = new BrickEffectContainer(_gameWorldContainer);

		// What the mode set before Init gets the board's parts now that they exist.
		InjectionUtil.Inject(this, _towerCamera);
		InjectionUtil.Inject(this, _gamePlayRule);
		InjectionUtil.Inject(this, _towerPartRemoveChecker);
		InjectionUtil.Inject(this, _brickDroppedChecker);
		InjectionUtil.Inject(this, _spellContainerSpawner);
		InjectionUtil.Inject(this, _hud);
		// The guide only gets the model's CAMERA_OFFSET model when nothing set one before.
		if (_brickGuide != null && _brickGuide.cameraOffsetModel == null)
		{
			_brickGuide.cameraOffsetModel = _gameModel.GetDataModel<DataModelFloat>(GameDataModelName.CAMERA_OFFSET);
		}

		// The subclass hook sees a built world, tower and injected shared parts; the state
		// controllers it creates are injected right after.
		_Init();

		// Distinct, so a controller registered under several state names is injected only once.
		foreach (AbstractStateController stateController in _GetDistinctStateControllers())
		{
			InjectionUtil.Inject(this, stateController);
		}
		// The world curse spawner's waves need the board's play controller, made in _Init.
		InjectionUtil.Inject(this, _worldCurseSpawner);

		// Handlers are wired only when GAME holds a play controller; without one, brick and spell
		// events are never relayed.
		AbstractGamePlayController gamePlayController = _GetStateController("GAME") as AbstractGamePlayController;
		if (gamePlayController != null)
		{
			gamePlayController.spawnBrick += _HandleBrickSpawned;
			gamePlayController.placeBrick += _HandleBrickPlaced;
			gamePlayController.spellCast += _HandleSpellCast;
		}

		AbstractRoofController roofController = _GetStateController("ROOF") as AbstractRoofController;
		if (roofController != null)
		{
			// Roof spawns go straight to _OnBrickSpawned, not to the virtual _HandleBrickSpawned,
			// so subclass overrides only see GAME spawns.
			roofController.spawnRoof += _OnBrickSpawned;
			roofController.roofFinish += _HandleRoofFinish;
		}

		if (_worldCurseSpawner != null)
		{
			_worldCurseSpawner.curseActivated += _HandleCurseActivated;
			_worldCurseSpawner.curseDeactivated += _HandleCurseDeactivated;
		}

		// From here on, every real state change is stamped on the timeline and can set finished.
		stateMachine.stateChanged += _HandleBoardStateChanged;
		_initialized = true;
		// Settles ready after _Init may have registered world objects, using what is initialized
		// now.
		_UpdateReady();
	}

	/// <summary>
	/// Subclass hook for the floor, wizard and state controllers. It runs before the GAME and ROOF
	/// lookups below, so controllers must be registered by the time it returns.
	/// </summary>
	protected virtual void _Init()
	{
	}

	private void _CreateGameWorld(Vector3 position, Rect viewPort)
	{
		// Only runs from Init, so the containers and cameras exist only after Init.
		_gameWorldContainer = new GameObject();
		_gameWorldContainer.name = "GameWorld " + id;
		_gameWorldContainer.transform.position = position;
		_gameWorldContainer.layer = _layer;

		_brickContainer = _CreateContainer("BrickContainer", _gameWorldContainer);
		_spellCollecterContainer = _CreateContainer("SpellCollecterContainer", _gameWorldContainer);
		_cameraContainer = _CreateContainer("CameraContainer", _gameWorldContainer);

		// The camera sits under the camera container, so moving that container moves the view.
		GameObject cameraObject = _CreateContainer("TowerCamera", _cameraContainer);
		cameraObject.transform.localPosition = new Vector3(0f, 0f, _CAMERA_Z);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.farClipPlane = _CAMERA_FAR_CLIP;
		camera.rect = viewPort;
		// Depth is the board index, so a later board draws over an earlier one where viewports
		// overlap; with no clearing, it draws over what is already there.
		camera.depth = _gameIndex;
		camera.clearFlags = CameraClearFlags.Nothing;
		// Only the board layer is rendered; for example, layer 9 gives mask 512.
		camera.cullingMask = 1 << _layer;

		zoomableCamera = new ZoomableCamera(camera);
		float floorHeight = _floorFactory != null ? _floorFactory.height : 0f;
		// Example: a floor height of 2 turns the bounds into (_MIN_CAMERA_HEIGHT - 2, -2); with no
		// floor factory they stay (_MIN_CAMERA_HEIGHT, 0).
		zoomableCamera.SetVerticalBounds(_MIN_CAMERA_HEIGHT - floorHeight, -floorHeight);

		// Board index 0 looks up the background and foreground layers with suffix 1, index 1 with
		// suffix 2, and so on.
		_backgroundCamera = new MirrorCamera(camera, _GetLayer(LayerName.PREFIX_BACKGROUND + (_gameIndex + 1)), "TowerBackgroundCamera", -0.5f);
		_foregroundCamera = new MirrorCamera(camera, _GetLayer(LayerName.PREFIX_FOREGROUND + (_gameIndex + 1)), "TowerForegroundCamera", 0.5f);
	}

	private GameObject _CreateContainer(string name, GameObject parent)
	{
		GameObject container = new GameObject();
		container.name = name;
		// worldPositionStays is false, so the container keeps a zero local position and sits at
		// its parent's origin.
		container.transform.SetParent(parent.transform, false);
		// Set explicitly because a new GameObject starts on layer 0.
		container.layer = _layer;
		return container;
	}

	/// <summary>
	/// A layer name the project does not have falls back to the board's own layer.
	/// </summary>
	private int _GetLayer(string layerName)
	{
		// NameToLayer returns -1 for an unknown name, which the check below turns into the board
		// layer.
		int layer = LayerMask.NameToLayer(layerName);
		return layer >= 0 ? layer : _layer;
	}

	/// <summary>
	/// A world object the board is not ready without; statusChange follows its init.
	/// </summary>
	protected void _RegisterInitableWorldObject(WorldObject worldObject)
	{
		// The immediate _UpdateReady counts an object that is already initialized. One that is not
		// yet initialized flips ready to false and raises statusChange.
		_initableWorldObjects.Add(worldObject);
		worldObject.init += _HandleInitableWorldObjectInit;
		_UpdateReady();
	}

	public void SetGameSetup(GameSetupModel gameSetup)
	{
		// Only later Inject calls see the new setup; parts injected before are not handed it here.
		_gameSetupModel = gameSetup;
	}

	public void SetBrickPicker(IBrickPicker brickPickerIn)
	{
		brickPicker = brickPickerIn;
	}

	public void SetSpellPicker(AbstractSpellPicker spellPicker)
	{
		_spellPicker = spellPicker;
	}

	public void SetBrickDroppedChecker(TowerPartRemoveChecker brickDroppedChecker)
	{
		_brickDroppedChecker = brickDroppedChecker;
	}

	public void SetFloorFactory(FloorFactory floorFactory)
	{
		_floorFactory = floorFactory;
	}

	public void SetRoofResource(string roofResource)
	{
		_roofResource = roofResource;
	}

	public void SetWorldId(int worldId)
	{
		_worldId = worldId;
	}

	public void SetSpellContainerSpawner(SpellContainerSpawner spellContainerSpawner)
	{
		_spellContainerSpawner = spellContainerSpawner;
	}

	public void SetWorldCurseSpawner(AbstractWorldCurseSpawner worldCurseSpawner)
	{
		_worldCurseSpawner = worldCurseSpawner;
	}

	public void SetTowerPartRemoveChecker(TowerPartRemoveChecker towerPartRemoveChecker)
	{
		_towerPartRemoveChecker = towerPartRemoveChecker;
	}

	public void SetWizardHeightModelName(string wizardHeightModelName)
	{
		_wizardHeightModelName = wizardHeightModelName;
	}

	public void SetAllowWizardMoveDownInBask(bool allowWizardMoveDownInBask)
	{
		_allowWizardMoveDownInBask = allowWizardMoveDownInBask;
	}

	public void SetHud(AbstractHUD hud)
	{
		_hud = hud;
		if (_initialized)
		{
			// Before Init the HUD waits for Init's own injection; after it, the HUD is injected at
			// once.
			Inject(_hud);
		}
	}

	public void SetBackgrounds(AbstractBackground[] backgrounds)
	{
		_backgrounds = backgrounds;
		// Reaches only the controllers registered so far; later parts get _backgrounds through
		// Inject.
		foreach (AbstractStateController stateController in _GetDistinctStateControllers())
		{
			if (stateController is IBackgroundsInjectable)
			{
				(stateController as IBackgroundsInjectable).SetBackgrounds(_backgrounds);
			}
		}
	}

	public void SetInputActionLayer(InputActionLayer inputActionLayer)
	{
		_inputActionLayer = inputActionLayer;
		// Like SetBackgrounds, this pushes to existing controllers now, and later ones get the
		// layer through Inject.
		foreach (AbstractStateController stateController in _GetDistinctStateControllers())
		{
			if (stateController is IInputActionLayerInjectable)
			{
				(stateController as IInputActionLayerInjectable).SetInputActionLayer(inputActionLayer);
			}
		}
	}

	#endregion

	#region Flow

	public void FixedUpdate()
	{
		// The active state and brick effects tick first, then the board's effects, then the spell
		// runner.
		_FixedUpdate();

		// Iterates a copy, since an effect can finish and leave _effects during its tick.
		foreach (AbstractEffect effect in _effects.ToArray())
		{
			if (effect is IFixedUpdatable)
			{
				(effect as IFixedUpdatable).FixedUpdate();
			}
		}
		_spellEffectRunner.FixedUpdate();
	}

	public void StartIntro()
	{
		// Each of these only asks for a state; the board changes state only when the listener
		// acts.
		_OnStateRequest("INTRO");
	}

	public void StartGame()
	{
		_OnStateRequest("GAME");
	}

	public void GoToFinishRequested()
	{
		_OnStateRequest("FINISH_REQUESTED");
	}

	public void GoToWinRequested()
	{
		_OnStateRequest("WIN_REQUESTED");
	}

	/// <summary>
	/// Ends the board's game; FINISH gets the tower height.
	/// </summary>
	public void FinishGame()
	{
		// The height is read when the request is made, not when FINISH is entered.
		_OnStateRequest("FINISH", _tower.height);
	}

	/// <summary>
	/// ROOF gets 1 for a winner and 0 for the others.
	/// </summary>
	public void GoToRoof(bool defaultWin, int numWinners, bool winner)
	{
		// Example: a winner sends ROOF with 1, every other board with 0.
		_OnStateRequest("ROOF", winner ? 1 : 0);
	}

	public void GoToBask(float[] towerValues, string[] winningControllerIds)
	{
		// Tower values and winner ids travel to BASK together in one data object.
		_OnStateRequest("BASK", new BaskStateData(towerValues, winningControllerIds));
	}

	public void Pause()
	{
		// The play controller is paused only while it is the active state and local; the wizard
		// only once it has its game object.
		LocalGamePlayController localGamePlayController = _GetStateController("GAME") as LocalGamePlayController;
		if (localGamePlayController != null && _currentStateController == localGamePlayController)
		{
			localGamePlayController.Pause();
		}

		if (_wizard != null && _wizard.hasGameObject)
		{
			_wizard.Pause();
		}
	}

	public void Resume()
	{
		// Mirrors Pause under the same conditions.
		LocalGamePlayController localGamePlayController = _GetStateController("GAME") as LocalGamePlayController;
		if (localGamePlayController != null && _currentStateController == localGamePlayController)
		{
			localGamePlayController.Resume();
		}

		if (_wizard != null && _wizard.hasGameObject)
		{
			_wizard.Resume();
		}
	}

	public void DisableControl()
	{
		// Acts only on an active local play controller; in any other state it does nothing and
		// nothing is remembered, unlike brick spawning.
		LocalGamePlayController localGamePlayController = _GetActiveLocalGamePlayController();
		if (localGamePlayController != null)
		{
			localGamePlayController.DisableControl();
		}
	}

	public void ResumeControl()
	{
		LocalGamePlayController localGamePlayController = _GetActiveLocalGamePlayController();
		if (localGamePlayController != null)
		{
			localGamePlayController.ResumeControl();
		}
	}

	public virtual void DisableBrickSpawning()
	{
		// The flag is written first, so the wish survives when no local play controller is active
		// and is reapplied on entering GAME.
		_brickSpawningActive = false;
		LocalGamePlayController localGamePlayController = _GetActiveLocalGamePlayController();
		if (localGamePlayController != null)
		{
			localGamePlayController.DisableBrickSpawning();
		}
	}

	public virtual void EnableBrickSpawning()
	{
		// Keeps the flag in step with the brickSpawningActive property when called directly.
		_brickSpawningActive = true;
		LocalGamePlayController localGamePlayController = _GetActiveLocalGamePlayController();
		if (localGamePlayController != null)
		{
			localGamePlayController.ResumeBrickSpawning();
		}
	}

	public void StopWorldCurseSpawner()
	{
		// With no spawner this does nothing.
		if (_worldCurseSpawner != null)
		{
			_worldCurseSpawner.Stop();
		}
	}

	/// <summary>
	/// Asks for the board's falling brick, spell container and temporary bricks to be spawned
	/// again, as after a host change.
	/// </summary>
	public void RespawnCurrentWorldObjects()
	{
		// Only a local GAME or ROOF controller respawns anything; in other states this does
		// nothing. GAME respawns the brick, then the spell container, then the temporary bricks.
		if (_currentStateController is LocalGamePlayController)
		{
			LocalGamePlayController localGamePlayController = (LocalGamePlayController)_currentStateController;
			localGamePlayController.RespawnCurrentBrick();
			localGamePlayController.RespawnSpellContainer();
			localGamePlayController.RespawnTempBricks();
		}
		else if (_currentStateController is LocalRoofController)
		{
			(_currentStateController as LocalRoofController).RespawnCurrentBrick();
		}
	}

	/// <summary>
	/// The board's time now: a state request is stamped with it, and the host then asks every
	/// board its state at that time.
	/// </summary>
	public float GetCurrentStateTimestamp()
	{
		// Same clock as the timeline stamps, so it can be fed back to GetStateAtTime.
		return currentTimestamp;
	}

	/// <summary>
	/// The state the board was in, or had asked for, at the given timestamp (null before the first
	/// state).
	/// </summary>
	public string GetStateAtTime(float timestamp)
	{
		// Walks the timeline in time order, keeping the last entry at or before the timestamp.
		// Example: entries (0, INTRO), (5, INTRO), (12, GAME) give INTRO for 10, GAME for 12
		// (equal is not later), and null for -1.
		string state = null;
		foreach (KeyValuePair<float, string> entry in _stateTimeline)
		{
			if (entry.Key > timestamp)
			{
				break;
			}
			state = entry.Value;
		}
		return state;
	}

	/// <summary>
	/// The board's time when it first entered, or asked for, the given state (0 when it never did).
	/// </summary>
	protected float _GetFirstStateTimestamp(string state)
	{
		// Find returns the earliest match because the list is in time order. A request counts even
		// if the state was never entered, and a miss gives the default pair, whose key is 0.
		return _stateTimeline.Find(entry => entry.Value == state).Key;
	}

	protected override void _UpdateController()
	{
		// Advanced first, so any stamp made during this tick uses the new time. Time.deltaTime
		// follows Unity's time scale.
		currentTimestamp += Time.deltaTime;

		_backgroundCamera.Update();
		_foregroundCamera.Update();

		foreach (AbstractEffect effect in _effects.ToArray())
		{
			// The Contains check skips an effect that an earlier effect finished during this same
			// tick.
			if (effect is IUpdatable && _effects.Contains(effect))
			{
				(effect as IUpdatable).Update();
			}
		}
		_spellEffectRunner.Update();

		string state = stateMachine.state;
		// Brick effects only advance in GAME or ROOF; in other states they hold still.
		if (state == "GAME" || state == "ROOF")
		{
			_brickEffectContainer.Update();
		}

		// Curse waves only advance during GAME.
		if (state == "GAME" && _worldCurseSpawner != null)
		{
			_worldCurseSpawner.Update();
		}

		if (_hud != null)
		{
			_hud.Update();
		}
	}

	/// <summary>
	/// Physics ticks go to the active state when it takes them.
	/// </summary>
	protected virtual void _FixedUpdate()
	{
		// Only a state controller that implements IFixedUpdatable gets physics ticks.
		if (_currentStateController is IFixedUpdatable)
		{
			(_currentStateController as IFixedUpdatable).FixedUpdate();
		}

		string state = stateMachine.state;
		if (state == "GAME" || state == "ROOF")
		{
			_brickEffectContainer.FixedUpdate();
		}
	}

	protected override void _Cleanup()
	{
		// Handlers are detached before any teardown, so events raised while parts shut down no
		// longer reach the board.
		stateMachine.stateChanged -= _HandleBoardStateChanged;

		AbstractGamePlayController gamePlayController = _GetStateController("GAME") as AbstractGamePlayController;
		if (gamePlayController != null)
		{
			gamePlayController.spawnBrick -= _HandleBrickSpawned;
			gamePlayController.placeBrick -= _HandleBrickPlaced;
			gamePlayController.spellCast -= _HandleSpellCast;
		}

		AbstractRoofController roofController = _GetStateController("ROOF") as AbstractRoofController;
		if (roofController != null)
		{
			roofController.spawnRoof -= _OnBrickSpawned;
			roofController.roofFinish -= _HandleRoofFinish;
		}

		if (_worldCurseSpawner != null)
		{
			_worldCurseSpawner.curseActivated -= _HandleCurseActivated;
			_worldCurseSpawner.curseDeactivated -= _HandleCurseDeactivated;
			_worldCurseSpawner.Cleanup();
		}

		foreach (WorldObject worldObject in _initableWorldObjects)
		{
			worldObject.init -= _HandleInitableWorldObjectInit;
		}

		// The active state is left first, so it lets go of its brick and handlers.
		if (_currentStateController != null)
		{
			// The active state is disabled before the base cleanup runs.
			_currentStateController.Disable(null);
			_currentStateController = null;
		}

		base._Cleanup();

		// Each effect loses its finish handler before its Cleanup, so finishing there does not
		// touch _effects; the list is cleared afterwards.
		foreach (AbstractEffect effect in _effects.ToArray())
		{
			effect.finish -= _HandleEffectFinish;
			effect.Cleanup();
		}
		_effects.Clear();

		_spellEffectRunner.preStart -= _HandleSpellEffectPreStart;
		_spellEffectRunner.Cleanup();

		if (_brickEffectContainer != null)
		{
			_brickEffectContainer.Cleanup();
		}

		if (_hud != null)
		{
			_hud.Cleanup();
		}

		if (_gamePlayRule != null)
		{
			_gamePlayRule.Cleanup();
		}

		if (_spellPicker != null)
		{
			_spellPicker.Cleanup();
		}

		if (_tower != null)
		{
			// A copy of the parts list is walked, so the loop holds even if a part's Cleanup
			// alters the tower's list.
			foreach (TowerPart towerPart in _tower.towerParts.ToArray())
			{
				towerPart.Cleanup();
			}
			if (_tower.floor != null)
			{
				_tower.floor.Cleanup();
			}
			_tower.Cleanup();
		}

		if (_wizard != null)
		{
			_wizard.Cleanup();
		}

		if (_gameData != null)
		{
			_gameData.Cleanup();
		}

		// Both mirrors are made together in _CreateGameWorld, so one null check covers both.
		if (_backgroundCamera != null)
		{
			_backgroundCamera.Cleanup();
			_foregroundCamera.Cleanup();
		}

		if (_gameWorldContainer != null)
		{
			// Destroyed last, taking every container, the camera and child objects with it.
			GameObject.Destroy(_gameWorldContainer);
		}
	}

	#endregion

	#region Effects and world objects

	/// <summary>
	/// Runs an effect on this board beside the others; callers inject it first.
	/// </summary>
	public void AddEffect(AbstractEffect effect)
	{
		// The handler is attached before Start, so an effect that finishes inside Start is still
		// removed.
		_effects.Add(effect);
		effect.finish += _HandleEffectFinish;
		effect.Start();
	}

	/// <summary>
	/// Spell effects run one after another and share the board's effect pipe; each is injected by
	/// the board as it starts.
	/// </summary>
	public void AddSpellEffect(AbstractEffect effect)
	{
		// No injection happens here; the runner's preStart calls _HandleSpellEffectPreStart just
		// before each effect starts.
		_spellEffectRunner.AddEffect(effect);
	}

	/// <summary>
	/// A board whose wizard is out takes no spell effects.
	/// </summary>
	public virtual bool IsSpellEffectsAllowed(AbstractEffect[] effects)
	{
		// A finished board refuses all spell effects; with no wizard, an unfinished board accepts
		// them.
		return !finished && (_wizard == null || _wizard.active);
	}

	public void RequestWorldObject(WorldObject worldObject, string resourceName, Vector3 position, int layer, int colliderLayer = -2)
	{
		// The short form spawns at unit scale.
		RequestWorldObject(worldObject, resourceName, position, layer, Vector3.one, colliderLayer);
	}

	/// <summary>
	/// A collider layer of -2 means the same as layer; -1 keeps the resource's own layers.
	/// </summary>
	public void RequestWorldObject(WorldObject worldObject, string resourceName, Vector3 position, int layer, Vector3 scale, int colliderLayer = -2)
	{
		// Example: layer 8 with the default -2 sends collider layer 8; passing -1 sends -1 through
		// unchanged.
		if (colliderLayer == -2)
		{
			colliderLayer = layer;
		}

		// With no listener, the request is dropped.
		if (worldObjectRequest != null)
		{
			worldObjectRequest(this, worldObject, resourceName, position, layer, colliderLayer, scale);
		}
	}

	/// <summary>
	/// Told of each game object spawned for this board, after it went to its world object.
	/// </summary>
	public virtual void SetSpawnedWorldObject(GameObject gameObject, string resourceName)
	{
		// Subclasses override this to keep the spawned object; the base only rechecks ready.
		_UpdateReady();
	}

	#endregion

	#region Injection

	public void Inject(IInjectable injectable)
	{
		// A part receives every board object whose interface it implements, in this order, then
		// goes through _Inject. Guarded branches skip parts that do not exist yet rather than
		// passing null.
		if (injectable == null)
		{
			return;
		}

		if (injectable is IGameControllerInjectable)
		{
			(injectable as IGameControllerInjectable).SetGameController(this);
		}

		if (injectable is IGameModelInjectable)
		{
			(injectable as IGameModelInjectable).SetGameModel(_gameModel);
		}

		if (injectable is IGameDataInjectable)
		{
			(injectable as IGameDataInjectable).SetGameData(_gameData);
		}

		// A data model gets the game data through its own interface as well.
		if (injectable is IGameDataModel)
		{
			(injectable as IGameDataModel).SetGameData(_gameData);
		}

		if (injectable is IGameSetupInjectable)
		{
			(injectable as IGameSetupInjectable).SetGameSetup(_gameSetupModel);
		}

		if (injectable is IGameWorldInjectable)
		{
			(injectable as IGameWorldInjectable).SetGameWorld(_gameWorldContainer);
		}

		if (injectable is IBrickContainerInjectable)
		{
			(injectable as IBrickContainerInjectable).SetBrickContainer(_brickContainer);
		}

		if (injectable is ISpellCollecterContainerInjectable)
		{
			(injectable as ISpellCollecterContainerInjectable).SetSpellCollecterContainer(_spellCollecterContainer);
		}

		if (injectable is ICameraContainerInjectable)
		{
			(injectable as ICameraContainerInjectable).SetCameraContainer(_cameraContainer);
		}

		// Before Init there is no camera, so camera-injectable parts are skipped.
		if (injectable is ICameraInjectable && zoomableCamera != null)
		{
			(injectable as ICameraInjectable).SetCamera(zoomableCamera.camera);
		}

		if (injectable is IZoomableCameraInjectable && zoomableCamera != null)
		{
			(injectable as IZoomableCameraInjectable).SetZoomableCamera(zoomableCamera);
		}

		if (injectable is ITowerCameraInjectable)
		{
			(injectable as ITowerCameraInjectable).SetTowerCamera(_towerCamera);
		}

		if (injectable is ITowerBackgroundCameraInjectable && _backgroundCamera != null)
		{
			(injectable as ITowerBackgroundCameraInjectable).SetTowerBackgroundCamera(_backgroundCamera);
		}

		if (injectable is IBackgroundLayerInjectable && _backgroundCamera != null)
		{
			(injectable as IBackgroundLayerInjectable).SetBackgroundLayer(_backgroundCamera.layer);
		}

		if (injectable is IForegroundLayerInjectable && _foregroundCamera != null)
		{
			(injectable as IForegroundLayerInjectable).SetForegroundLayer(_foregroundCamera.layer);
		}

		// The tower exists only after Init creates it.
		if (injectable is ITowerInjectable && _tower != null)
		{
			(injectable as ITowerInjectable).SetTower(_tower);
		}

		if (injectable is IFloorFactoryInjectable)
		{
			(injectable as IFloorFactoryInjectable).SetFloorFactory(_floorFactory);
		}

		if (injectable is ISceneryInjectable)
		{
			(injectable as ISceneryInjectable).SetScenery(_scenery);
		}

		if (injectable is IWizardInjectable && _wizard != null)
		{
			(injectable as IWizardInjectable).SetWizard(_wizard);
		}

		if (injectable is IWizardAnimationControllerInjectable && _wizard != null)
		{
			(injectable as IWizardAnimationControllerInjectable).SetWizardAnimationController(_wizard.animationController);
		}

		if (injectable is IWizardIdInjectable)
		{
			(injectable as IWizardIdInjectable).SetWizardId(wizardId);
		}

		if (injectable is IUserInjectable)
		{
			(injectable as IUserInjectable).SetUser(user);
		}

		// Game stats need a user, so they are skipped for a board without one.
		if (injectable is IGameStatsInjectable && user != null)
		{
			(injectable as IGameStatsInjectable).SetGameStats(user.gameStats);
		}

		if (injectable is IHUDInjectable)
		{
			(injectable as IHUDInjectable).SetHud(_hud);
		}

		if (injectable is IBackgroundsInjectable && _backgrounds != null)
		{
			(injectable as IBackgroundsInjectable).SetBackgrounds(_backgrounds);
		}

		if (injectable is IBrickGuideInjectable)
		{
			(injectable as IBrickGuideInjectable).SetBrickGuide(_brickGuide);
		}

		if (injectable is IGamePlayRuleInjectable)
		{
			(injectable as IGamePlayRuleInjectable).SetGamePlayRule(_gamePlayRule);
		}

		if (injectable is IBrickPickerInjectable)
		{
			(injectable as IBrickPickerInjectable).SetBrickPicker(brickPicker);
		}

		if (injectable is IBrickPackInjectable)
		{
			(injectable as IBrickPackInjectable).SetBrickPack(_brickPack);
		}

		// Skipped when the board is injected into itself, so its own picker field is not written
		// through this path.
		if (injectable is ISpellPickerInjectable && injectable != (object)this)
		{
			(injectable as ISpellPickerInjectable).SetSpellPicker(_spellPicker);
		}

		if (injectable is ISpellContainerSpawnerInjectable)
		{
			(injectable as ISpellContainerSpawnerInjectable).SetSpellContainerSpawner(_spellContainerSpawner);
		}

		if (injectable is IWorldCurseSpawnerInjectable)
		{
			(injectable as IWorldCurseSpawnerInjectable).SetWorldCurseSpawner(_worldCurseSpawner);
		}

		if (injectable is ITowerPartRemoveCheckerInjectable)
		{
			(injectable as ITowerPartRemoveCheckerInjectable).SetTowerPartRemoveChecker(_towerPartRemoveChecker);
		}

		if (injectable is IBrickEffectContainerInjectable)
		{
			(injectable as IBrickEffectContainerInjectable).SetBrickEffectContainer(_brickEffectContainer);
		}

		if (injectable is IFinishMessageResourceIdInjectable)
		{
			(injectable as IFinishMessageResourceIdInjectable).SetFinishMessageResourceId(finishMessageResourceId);
		}

		if (injectable is IWorldIdInjectable)
		{
			(injectable as IWorldIdInjectable).SetWorldId(_worldId);
		}

		if (injectable is IDropSpeedModelInjectable && _gameModel != null)
		{
			(injectable as IDropSpeedModelInjectable).SetDropSpeedModel(_gameModel.GetDataModel<DataModelFloat>(GameDataModelName.DROP_SPEED));
		}

		// Only models that hold a HEALTH entry hand one out.
		if (injectable is IHealthModelInjectable && _gameModel != null && _gameModel.ContainsDataModel(GameDataModelName.HEALTH))
		{
			(injectable as IHealthModelInjectable).SetHealthModel(_gameModel.GetDataModel<DataModelInt>(GameDataModelName.HEALTH));
		}

		if (injectable is IEffectPipeInjectable)
		{
			(injectable as IEffectPipeInjectable).SetEffectPipe(_effectPipe);
		}

		if (injectable is IInputActionLayerInjectable && _inputActionLayer != null)
		{
			(injectable as IInputActionLayerInjectable).SetInputActionLayer(_inputActionLayer);
		}

		// Only a ROOF controller of the roof type is handed over.
		if (injectable is IRoofControllerInjectable && _GetStateController("ROOF") is AbstractRoofController)
		{
			(injectable as IRoofControllerInjectable).SetRoofController(_GetStateController("ROOF") as AbstractRoofController);
		}

		// Every play controller but the main one here; the main one is handed over last, by its
		// own Inject, so holders of one play controller keep the main one.
		if (injectable is IGamePlayControllerInjectable)
		{
			// Example: with a current play controller P and another play controller Q registered,
			// Q is set here and P later through _Inject, so P is the one kept.
			AbstractGamePlayController mainGamePlayController = _GetMainGamePlayController();
			foreach (AbstractStateController stateController in _GetDistinctStateControllers())
			{
				if (stateController is AbstractGamePlayController && stateController != mainGamePlayController)
				{
					(injectable as IGamePlayControllerInjectable).SetGamePlayController(stateController as AbstractGamePlayController);
				}
			}
		}

		_Inject(injectable);
	}

	/// <summary>
	/// By default the injectable also goes through the active (or else the GAME) play controller,
	/// for its falling brick, brick control and spell control.
	/// </summary>
	protected virtual void _Inject(IInjectable injectable)
	{
		// Not forwarded into the play controller itself, which would hand it back to itself.
		AbstractGamePlayController gamePlayController = _GetMainGamePlayController();
		if (gamePlayController != null && injectable != (object)gamePlayController)
		{
			gamePlayController.Inject(injectable);
		}
	}

	#endregion

	#region Handlers

	/// <summary>
	/// A spawned brick gets the brick effects of the board's state.
	/// </summary>
	protected void _OnBrickSpawned(Brick brick)
	{
		Type[] effectTypes;
		// Nothing happens when there is no map, no state yet, or no entry for the current state.
		if (brickEffectTypesByState == null || stateMachine.state == null || !brickEffectTypesByState.TryGetValue(stateMachine.state, out effectTypes))
		{
			return;
		}

		foreach (Type effectType in effectTypes)
		{
			// Example: a map entry GAME -> [A, B] gives each brick spawned in GAME two new
			// effects, each injected, tied to the brick and added to the container.
			AbstractBrickEffect brickEffect = Activator.CreateInstance(effectType) as AbstractBrickEffect;
			if (brickEffect != null)
			{
				Inject(brickEffect);
				brickEffect.SetBrick(brick);
				_brickEffectContainer.AddEffect(brickEffect);
			}
		}
	}

	protected virtual void _HandleBrickSpawned(Brick brick)
	{
		// Virtual hook for GAME spawns only; an override that skips the base call leaves those
		// bricks without brick effects.
		_OnBrickSpawned(brick);
	}

	protected void _HandleWorldObjectRequest(WorldObject worldObject, string resourceName, Vector3 position, int layer, int colliderLayer)
	{
		// Passes the collider layer through, so -2 still means the same layer; the spawn uses unit
		// scale.
		RequestWorldObject(worldObject, resourceName, position, layer, colliderLayer);
	}

	protected void _HandleSpellCast(string spellName)
	{
		if (spellCast != null)
		{
			spellCast(this, spellName);
		}
	}

	protected void _HandleGameFinished()
	{
		// Protected so subclasses decide when the board's game counts as finished.
		if (gameFinished != null)
		{
			gameFinished(this);
		}
	}

	protected void _OnStateRequest(string state, object data = null)
	{
		// Stamped before the event, so a listener that reads GetStateAtTime already sees the
		// request. A change made at once gets a second entry with the same time.
		_stateTimeline.Add(new KeyValuePair<float, string>(currentTimestamp, state));
		if (stateRequest != null)
		{
			stateRequest(this, state, data);
		}
	}

	private void _HandleBrickPlaced(Brick brick)
	{
		if (brickPlaced != null)
		{
			brickPlaced(brick);
		}
	}

	private void _HandleRoofFinish(float[] towerValues)
	{
		if (roofFinish != null)
		{
			roofFinish(this);
		}
	}

	private void _HandleCurseActivated(int waveNumber)
	{
		// The highest wave only ever rises. Example: a record of 3 becomes 5 on wave 5, and stays
		// 5 on a later wave 2.
		if (user != null && waveNumber > user.gameStats.highestWaveNumber.value)
		{
			user.gameStats.highestWaveNumber.value = waveNumber;
		}
		if (cursesActivated != null)
		{
			cursesActivated(waveNumber);
		}
	}

	private void _HandleCurseDeactivated(int waveNumber)
	{
		if (cursesDeactivated != null)
		{
			cursesDeactivated();
		}
	}

	private void _HandleBoardStateChanged(string state, string prevState, object data)
	{
		// Real changes are stamped too, so the timeline holds both requests and entries.
		_stateTimeline.Add(new KeyValuePair<float, string>(currentTimestamp, state));

		if (state == "FINISH" || state == "ROOF" || state == "BASK")
		{
			// Never set back to false here, so a finished board stays finished.
			finished = true;
		}

		if (_wizard is Wizard)
		{
			(_wizard as Wizard).SetState(state);
		}

		// A board told to stop spawning before play keeps to it once play starts.
		if (state == "GAME" && !_brickSpawningActive)
		{
			// A flag left false before play is applied once the GAME controller is active.
			DisableBrickSpawning();
		}

		if (stateChange != null)
		{
			stateChange(state, prevState);
		}
	}

	private void _HandleEffectFinish(AbstractEffect effect)
	{
		// Detached first, so the effect holds no link to the board once it leaves the list.
		effect.finish -= _HandleEffectFinish;
		_effects.Remove(effect);
	}

	private void _HandleSpellEffectPreStart(AbstractEffect effect)
	{
		// Injected just before it starts, so it gets the board's parts as they are at that moment.
		InjectionUtil.InjectEffect(this, effect);
	}

	private void _HandleInitableWorldObjectInit(WorldObject worldObject)
	{
		// The handler detaches after the first init it sees.
		worldObject.init -= _HandleInitableWorldObjectInit;
		_UpdateReady();
	}

	private void _UpdateReady()
	{
		// An empty list counts as ready. Example: with two objects and one initialized, ready is
		// false; when the second initializes, ready turns true and statusChange fires once.
		bool allReady = true;
		foreach (WorldObject worldObject in _initableWorldObjects)
		{
			if (!worldObject.initialized)
			{
				allReady = false;
				break;
			}
		}

		// statusChange fires only on a change in ready, not on every check.
		if (allReady != ready)
		{
			ready = allReady;
			if (statusChange != null)
			{
				statusChange();
			}
		}
	}

	#endregion

	#region Lookups

	protected AbstractStateController _GetStateController(string state)
	{
		AbstractStateController stateController;
		// Returns null when no controller is registered for the state.
		_stateControllers.TryGetValue(state, out stateController);
		return stateController;
	}

	/// <summary>
	/// The active state's controller when it is a play controller, else the GAME one.
	/// </summary>
	private AbstractGamePlayController _GetMainGamePlayController()
	{
		// Prefers the active state's controller so an active play controller other than GAME is
		// the one injected into.
		if (_currentStateController is AbstractGamePlayController)
		{
			return (AbstractGamePlayController)_currentStateController;
		}
		return _GetStateController("GAME") as AbstractGamePlayController;
	}

	private LocalGamePlayController _GetActiveLocalGamePlayController()
	{
		// Null unless the active state is a local play controller.
		return _currentStateController as LocalGamePlayController;
	}

	private List<AbstractStateController> _GetDistinctStateControllers()
	{
		// Keeps the order of first appearance and drops repeats, since one controller may be
		// registered under several state names.
		List<AbstractStateController> stateControllers = new List<AbstractStateController>();
		foreach (AbstractStateController stateController in _stateControllers.Values)
		{
			if (!stateControllers.Contains(stateController))
			{
				stateControllers.Add(stateController);
			}
		}
		return stateControllers;
	}

	#endregion
}
