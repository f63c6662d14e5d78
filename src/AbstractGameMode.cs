/*
 * Drives one round of play for one or more game controllers through a state machine with states
 * such as EXPLANATION, INTRO, PLAY and END. Collaborators are injected through the setters before
 * Init, which builds shared drop speed and wind models and then runs the subclass hooks.
 * AddGameController then gives each player a GameModel of named data models and wires the factory
 * products into its controller, and Setup builds backgrounds shared by all games. A succeeding end
 * condition only queues a request, which _UpdateController turns into a request event on the next
 * update. The GameEnd and GameModeEnd calls assign match ranks and raise the final events.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Networking;

public abstract class AbstractGameMode : StateMachineFlowController, ICleanup, IUpdatable, IBackgroundModelInjectable {
    /// <summary>
    /// gameEnd carries a game id and its tower height. gameModeEnd carries the winning ids, their
    /// tower values, the match rank of every game and whether the win was by default.
    /// </summary>
    public event Action<string, float> gameEnd;
    public event Action<string[], float[], List<MatchRankData>, bool> gameModeEnd;

    /// <summary>
    /// Raised from _UpdateController for the ids queued by succeeding end conditions.
    /// </summary>
    public event Action<string, float> gameEndRequest;
    public event Action<string[], float[]> gameModeEndRequest;

    public bool skipIntroduction = false;
    public bool skipExplanation = false;

    /// <summary>
    /// The wind properties read and write the models created by Init. Before Init the getters
    /// return 0 and the setters do nothing.
    /// </summary>
    public float windStrengthMax {
        get {
            return _GetWindStrengthMax();
        }
        set {
            _SetWindStrengthMax(value);
        }
    }

    public float windStrengthMin {
        get {
            return _GetWindStrengthMin();
        }
        set {
            _SetWindStrengthMin(value);
        }
    }

    public int initialWindDirection {
        get {
            return _GetInitialWindDirection();
        }
        set {
            _SetRandomInitialWindDirection(value);
        }
    }

    /// <summary>
    /// Setting the level also passes its difficulty to the state controllers, so only state
    /// controllers that already exist receive it.
    /// </summary>
    public string levelId {
        get {
            return _levelId;
        }
        set {
            _SetLevelId(value);
        }
    }

    /// <summary>
    /// The single condition that ends the whole mode. _SetGameModeEndCondition sets it once.
    /// </summary>
    protected AbstractCondition _gameModeEndCondition;
    /// <summary>
    /// Holds one end condition per game, keyed by game controller id.
    /// </summary>
    protected Dictionary<string, AbstractCondition> _gameEndConditions = new Dictionary<string, AbstractCondition>();

    /// <summary>
    /// Models are keyed by controller id, and controllers are kept in the order they were added.
    /// Index 0 is the first game, and backgrounds and curse spawners are built from it.
    /// </summary>
    protected Dictionary<string, GameModel> _gameModels = new Dictionary<string, GameModel>();
    protected List<AbstractGameController> _gameControllers = new List<AbstractGameController>();

    protected ISpellPickerFactory _spellPickerFactory;
    protected ICurseSpawnerFactory _curseSpawnerFactory;
    protected IBrickPickerFactory _brickPickerFactory;
    protected SpellContainerSpawnerFactory _spellContainerSpawnerFactory;
    protected DropSpeedControllerFactory _dropSpeedControllerFactory;
    protected BrickDroppedCheckerFactory _brickDroppedCheckerFactory;
    protected BackgroundsFactory _backgroundFactory;

    protected DataModelFloat _highestTowerModel;
    protected DataModelFloat _lowestTowerModel;

    protected NextBrickController _nextBrickController;

    private List<BrickCountController> _brickCountControllers = new List<BrickCountController>();

    protected string _levelId;

    protected DataModelFloat _dropSpeedModel;
    protected DropSpeedController _dropSpeedController;

    protected DataModelFloat _windStrengthMaxModel;
    protected DataModelFloat _windStrengthMinModel;
    protected DataModelInt _initialWindDirectionModel;

    protected AbstractBackground[] _backgrounds;
    protected FloorFactory _floorFactory;
    protected string _roofResource;
    protected int _worldId;

    protected AbstractWorldCurseSpawnerFactory _worldCurseSpawnerFactory;

    protected AbstractSpellCaster _spellCaster;

    protected bool _allowWizardMoveDownInBask = true;
    protected bool _gameModeEnded;

    /// <summary>
    /// Maps each state name to the brick effect types used in that state. Every controller receives
    /// this same dictionary.
    /// </summary>
    protected Dictionary<string, System.Type[]> _brickEffectTypesByState;

    protected string _explanationId;

    protected MusicStruct[] _musicResources;

    /// <summary>
    /// Ids waiting for a game-end request. _OnGameEndRequest adds to it and _UpdateController
    /// empties it.
    /// </summary>
    protected List<string> _gameControllersToEndRequest = new List<string>();

    /// <summary>
    /// Ids waiting for a mode-end request, or null when none is pending. A new request replaces the
    /// previous array.
    /// </summary>
    private string[] _gameControllersToModeEndRequest;

    protected bool _showControls;

    /// <summary>
    /// Starts at 1 and rises by one per added game, so with n games it is n + 1. Natural ends are
    /// ranked below it, and each unnatural end lowers it by one.
    /// </summary>
    private int _highestRank = 1;

    public AbstractGameMode() {
    }

    /// <summary>
    /// Must run after SetDropSpeedControllerFactory, because that factory is used without a null
    /// check. It must also run before AddGameController, so that every game shares these drop speed
    /// and wind models.
    /// </summary>
    public void Init() {
        _dropSpeedModel = new DataModelFloat();
        _dropSpeedModel.value = Settings.game.brickDropSpeedDefault;
        _highestTowerModel = new DataModelFloat();
        _lowestTowerModel = new DataModelFloat();
        _dropSpeedController = _dropSpeedControllerFactory.CreateDropSpeedController(_dropSpeedModel, _highestTowerModel);

        _windStrengthMaxModel = new DataModelFloat();
        _windStrengthMaxModel.value = 1;
        _windStrengthMinModel = new DataModelFloat();
        _windStrengthMinModel.value = -1;
        _initialWindDirectionModel = new DataModelInt();
        _initialWindDirectionModel.value = 1;

        // Subclasses may replace this dictionary in _Init, which runs afterwards.
        _brickEffectTypesByState = new Dictionary<string, System.Type[]>();
        _brickEffectTypesByState.Add("GAME", new System.Type[] { typeof(BrickClipper) });
        _brickEffectTypesByState.Add("ROOF", new System.Type[] { typeof(BrickClipper) });

        if (_brickPickerFactory != null) {
            _brickPickerFactory.Init();
        }

        // The subclass hooks run last, once the shared models exist.
        _Init();
        _InitStateControllers();
    }

    protected virtual void _Init() {
    }

    protected virtual void _InitStateControllers() {
    }

    /// <summary>
    /// Builds backgrounds from the first game's camera, so at least one game must have been added
    /// first.
    /// </summary>
    public virtual void Setup() {
        _CreateBackgrounds();
    }

    public virtual void Start(string stateName = "EXPLANATION") {
        stateMachine.state = stateName;
    }

    /// <summary>
    /// Handlers are unsubscribed before each condition is cleaned up, so a later success no longer
    /// calls back into this mode.
    /// </summary>
    protected override void _Cleanup() {
        base._Cleanup();

        if (_dropSpeedModel != null) {
            _dropSpeedModel.Cleanup();
        }
        if (_dropSpeedController != null) {
            _dropSpeedController.Cleanup();
        }

        if (_spellCaster != null) {
            _spellCaster.Cleanup();
        }

        if (_backgrounds != null) {
            foreach (AbstractBackground background in _backgrounds) {
                background.Cleanup();
            }
        }

        foreach (GameModel gameModel in _gameModels.Values) {
            gameModel.Cleanup();
        }

        if (_gameModeEndCondition != null) {
            _gameModeEndCondition.success -= _HandleGameModeEndConditionSuccess;
            _gameModeEndCondition.Cleanup();
        }

        if (_nextBrickController != null) {
            _nextBrickController.Cleanup();
        }

        foreach (AbstractCondition condition in _gameEndConditions.Values) {
            condition.success -= _HandleGameEndConditionSuccess;
            condition.Cleanup();
        }

        if (_brickCountControllers != null) {
            foreach (BrickCountController controller in _brickCountControllers) {
                controller.Cleanup();
            }
        }
    }

    /// <summary>
    /// Lets subclasses change the horizontal move limit. The base returns the limit unchanged.
    /// </summary>
    public virtual float ModifyHorizontalMoveLimit(float limit) {
        return limit;
    }

    public void SetBackgroundFactory(BackgroundsFactory backgroundModel) {
        _backgroundFactory = backgroundModel;
    }

    public void SetSpellPickerFactory(ISpellPickerFactory spellPickerModel) {
        _spellPickerFactory = spellPickerModel;
    }

    public void SetCurseSpawnerFactory(ICurseSpawnerFactory curseSpawnerModel) {
        _curseSpawnerFactory = curseSpawnerModel;
    }

    /// <summary>
    /// A factory that implements IResettable is reset each time it is assigned.
    /// </summary>
    public void SetBrickPickerFactory(IBrickPickerFactory brickPickerModel) {
        _brickPickerFactory = brickPickerModel;
        if (_brickPickerFactory is IResettable) {
            ((IResettable)_brickPickerFactory).Reset();
        }
    }

    public void SetSpellContainerSpawnerFactory(SpellContainerSpawnerFactory spellContainerSpawnerFactory) {
        _spellContainerSpawnerFactory = spellContainerSpawnerFactory;
    }

    public void SetDropSpeedControllerFactory(DropSpeedControllerFactory dropSpeedControllerFactory) {
        _dropSpeedControllerFactory = dropSpeedControllerFactory;
    }

    public void SetBrickDroppedCheckerFactory(BrickDroppedCheckerFactory brickDroppedCheckerFactory) {
        _brickDroppedCheckerFactory = brickDroppedCheckerFactory;
    }

    public void SetFloorFactory(FloorFactory floorFactory) {
        _floorFactory = floorFactory;
        if (_floorFactory is IResettable) {
            ((IResettable)_floorFactory).Reset();
        }
    }

    public void SetRoofResourceName(string roofResourceName) {
        _roofResource = roofResourceName;
    }

    public void SetWorldId(int worldId) {
        _worldId = worldId;
    }

    public void SetExplanationResource(string explanationId) {
        _explanationId = explanationId;
    }

    public void SetMusicResources(MusicStruct[] musicResources) {
        _musicResources = musicResources;
    }

    /// <summary>
    /// Only state controllers created by _InitStateControllers receive the flow, so this takes
    /// effect only after Init.
    /// </summary>
    public void SetGameTypeFlowController(AbstractGameTypeFlowController gameTypeFlow) {
        foreach (AbstractStateController stateController in _stateControllers.Values) {
            if (stateController is IGameTypeFlowInjectable) {
                (stateController as IGameTypeFlowInjectable).SetGameTypeFlow(gameTypeFlow);
            }
        }
    }

    /// <summary>
    /// Any non-null factory is cast to IResettable, and later to ISeedable in GetSetup and
    /// SetSetup, so it must implement both or the cast throws.
    /// </summary>
    public void SetWorldCurseSpawnerFactory(AbstractWorldCurseSpawnerFactory worldCurseSpawnerFactory) {
        _worldCurseSpawnerFactory = worldCurseSpawnerFactory;
        if (_worldCurseSpawnerFactory != null) {
            ((IResettable)_worldCurseSpawnerFactory).Reset();
        }
    }

    /// <summary>
    /// Requires Init to have run and the brick picker and spell container spawner factories to be
    /// set, because both are used without null checks.
    /// </summary>
    public void AddGameController(AbstractGameController gameController, Rect viewPort, int gameCount) {
        GameModel gameModel = new GameModel();
        DataModelFloat dropSpeedModel = null;
        // Before Init there is no shared drop speed model, so the game gets its own model set to
        // the default speed.
        if (_dropSpeedModel == null) {
            dropSpeedModel = new DataModelFloat();
            dropSpeedModel.value = Settings.game.brickDropSpeedDefault;
        }
        else {
            dropSpeedModel = _dropSpeedModel;
        }
        gameModel.AddDataModel("DROP_SPEED", dropSpeedModel);
        // Every game gets the same three wind model instances, so a change through the wind
        // properties reaches all games.
        gameModel.AddDataModel("WIND_STRENGTH_MAX", _windStrengthMaxModel);
        gameModel.AddDataModel("WIND_STRENGTH_MIN", _windStrengthMinModel);
        gameModel.AddDataModel("RANDOM_WIND_DIR", _initialWindDirectionModel);
        gameModel.AddDataModel("TOWER_HEIGHT", new TowerHeightModel());
        gameModel.AddDataModel("PROGRESS", new ProgressModel());
        gameModel.AddDataModel("SPELL_PREVIEW", new DataModelString());

        DataModelFloat cameraOffsetModel = new DataModelFloat();
        gameModel.AddDataModel("CAMERA_OFFSET", cameraOffsetModel);
        DataModelString nextBrickModel = new DataModelString();
        _nextBrickController = new NextBrickController(nextBrickModel);
        gameController.Inject(_nextBrickController);

        gameModel.AddDataModel("NEXT_BRICK", nextBrickModel);

        DataModelString playerModel = new DataModelString();
        playerModel.value = gameController.id;
        gameModel.AddDataModel("PLAYER", playerModel);

        DataModelInt matchRankModel = new DataModelInt();
        // -1 marks a game that has no match rank yet. _UpdateMatchRankOnEnd replaces it.
        matchRankModel.value = -1;
        gameModel.AddDataModel("MATCH_RANK", matchRankModel);

        // Subclass models are added before the HUD and spawners are created, so the TARGET_HEIGHT
        // lookup below finds a model that a subclass added here.
        _FillGameModel(gameModel, gameController);

        gameController.gameModel = gameModel;
        // Dictionary.Add throws on a repeated key, so each controller id must be unique.
        _gameModels.Add(gameController.id, gameModel);
        _gameControllers.Add(gameController);

        if (_spellCaster != null) {
            _spellCaster.AddGameController(gameController);
        }

        if (_ShouldCreateHUD(gameController)) {
            _CreateHud(gameModel, gameController, viewPort);
        }

        foreach (AbstractStateController stateController in _stateControllers.Values) {
            if (stateController is IGameModeStateController) {
                ((IGameModeStateController)stateController).AddGameController(gameController);
                ((IGameModeStateController)stateController).AddGameModel(gameController.id, gameModel);
            }
        }

        if (_spellPickerFactory != null && gameController != null) {
            ((ISpellPickerInjectable)gameController).SetSpellPicker(_spellPickerFactory.CreateSpellPicker(gameModel));
        }

        if (_brickDroppedCheckerFactory != null) {
            gameController.SetBrickDroppedChecker(_brickDroppedCheckerFactory.CreateBrickDroppedChecker());
        }

        gameController.SetBrickPicker(_brickPickerFactory.CreateBrickPicker());
        gameController.SetFloorFactory(_floorFactory);
        gameController.SetRoofResource(_roofResource);
        gameController.SetWorldId(_worldId);

        gameController.SetSpellContainerSpawner(
            _spellContainerSpawnerFactory.CreateSpellContainerSpawner(
                gameModel.GetDataModel<TowerHeightModel>("TOWER_HEIGHT"),
                gameCount,
                gameModel.GetDataModel<DataModelFloat>("TARGET_HEIGHT")
            )
        );

        if (_worldCurseSpawnerFactory != null) {
            gameController.SetWorldCurseSpawner(_worldCurseSpawnerFactory.CreateWorldCurseSpawner());
        }

        gameController.towerCamera = _CreateTowerCamera(gameModel);
        gameController.brickGuide = _CreateBrickGuide(gameModel);
        gameController.gamePlayRule = _CreateGamePlayRule();

        gameController.brickEffectTypesByState = _brickEffectTypesByState;

        gameController.SetTowerPartRemoveChecker(_CreateTowerPartRemoveChecker(gameModel));
        gameController.SetWizardHeightModelName(_GetWizardHeightModelName());
        gameController.SetAllowWizardMoveDownInBask(_allowWizardMoveDownInBask);

        gameController.finishMessageResourceId = _GetFinishMessageResourceId();

        // The curse spawner is built from the first game's model and injected into the first
        // controller. The new game also receives it, so when only one game exists both steps
        // target the same controller.
        if (_curseSpawnerFactory != null && gameController is ICurseSpawnerInjectable) {
            AbstractCurseSpawner curseSpawner = _curseSpawnerFactory.CreateCurseSpawner(_gameModels[_gameControllers[0].id]);
            _gameControllers[0].Inject(curseSpawner);
            ((ICurseSpawnerInjectable)gameController).SetCurseSpawner(curseSpawner);
        }
        // An enemy controller is linked to the first game's controller through InjectionUtil.
        if (gameController is EnemyGameController) {
            InjectionUtil.Inject(_gameControllers[0], gameController);
        }

        _CreateScenery(gameController);
        _SetCustomGameStateControllers(gameController);
        _AddGameController(gameController);

        _highestRank++;
    }

    public void OnPostInit(AbstractGameController gameController) {
        foreach (AbstractStateController stateController in _stateControllers.Values) {
            InjectionUtil.Inject(gameController, stateController);
        }
    }

    /// <summary>
    /// Writes a seed for the floor, brick picker and world curse spawner factories, in that order
    /// and only for those present. SetSetup on another instance can then give its factories the
    /// same seeds.
    /// </summary>
    public virtual void GetSetup(NetworkWriter writer) {
        if (_floorFactory is ISeedable) {
            writer.Write(((ISeedable)_floorFactory).seed);
        }
        if (_brickPickerFactory is ISeedable) {
            writer.Write(((ISeedable)_brickPickerFactory).seed);
        }
        if (_worldCurseSpawnerFactory != null) {
            writer.Write(((ISeedable)_worldCurseSpawnerFactory).seed);
        }
    }

    /// <summary>
    /// Reads the values in the order GetSetup wrote them. Both sides must have the same kinds of
    /// factories, or a value is read into the wrong factory.
    /// </summary>
    public virtual void SetSetup(NetworkReader reader) {
        if (_floorFactory is ISeedable) {
            ((ISeedable)_floorFactory).seed = reader.ReadInt32();
        }
        if (_brickPickerFactory is ISeedable) {
            ((ISeedable)_brickPickerFactory).seed = reader.ReadInt32();
        }
        if (_worldCurseSpawnerFactory != null) {
            ((ISeedable)_worldCurseSpawnerFactory).seed = reader.ReadInt32();
        }
    }

    public virtual void AddEffectTriggerListeners(AbstractGameController gameController) {
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_PLACED", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_ROTATED", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_NUDGED", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("BRICK_SPAWNED", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("PICKUP_SPELL", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("ROOF_PLACED", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("ROOF_SPAWNED", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("WIZARD_CHEER_AUDIO", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("WIZARD_ACTION_AUDIO", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("WIZARD_CAST_SELF_AUDIO", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("WIZARD_LAUGH_AUDIO", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("WIZARD_LAUGH_EVIL_AUDIO", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("WIZARD_LAUGH_HARD_AUDIO", gameController);
        Singleton<EffectTriggerManager>.instance.AddTriggerListener("WIZARD_STARTLE_AUDIO", gameController);
    }

    public virtual GamePositionStruct GetGamePosition(int gameIndex, int gameCount) {
        return GamePositionHelper.GetGamePosition(gameIndex, gameCount);
    }

    public void HandleGameStates(Dictionary<AbstractGameController, string> gameStates) {
        _HandleGameStates(gameStates);
    }

    public void PreGameModeEnd() {
        _PreGameModeEnd();
    }

    public void GameModeEnd(string[] ids, float[] towerValues) {
        _OnGameModeEnd(ids);
    }

    /// <summary>
    /// natural chooses which branch of _UpdateMatchRankOnEnd sets this game's rank.
    /// </summary>
    public void GameEnd(string id, float towerValue, bool natural = true) {
        _OnGameEnd(id, natural);
    }

    protected virtual void _AddGameController(AbstractGameController gameController) {
    }

    protected virtual void _CreateBackgrounds() {
        // All games share one background set built from the first game's zoomable camera and
        // CAMERA_OFFSET model. Every controller, and every state controller that accepts
        // backgrounds, receives that set.
        _backgrounds = _backgroundFactory.CreateBackgrounds(_gameControllers[0].zoomableCamera, _gameControllers[0].gameModel.GetDataModel<DataModelFloat>("CAMERA_OFFSET"));
        foreach (AbstractGameController gameController in _gameControllers) {
            gameController.SetBackgrounds(_backgrounds);
        }
        foreach (AbstractBackground background in _backgrounds) {
            foreach (AbstractGameController gameController in _gameControllers) {
                gameController.Inject(background);
            }
        }

        foreach (AbstractStateController stateController in _stateControllers.Values) {
            if (stateController is IBackgroundsInjectable) {
                (stateController as IBackgroundsInjectable).SetBackgrounds(_backgrounds);
            }
        }
    }

    protected virtual void _CreateScenery(AbstractGameController gameController) {
    }

    protected virtual void _SetCustomGameStateControllers(AbstractGameController gameController) {
    }

    protected virtual string _GetWizardHeightModelName() {
        return "TOWER_HEIGHT";
    }

    /// <summary>
    /// Handles the requests queued since the last update, then runs the subclass update and the
    /// backgrounds.
    /// </summary>
    protected override void _UpdateController() {
        // An id named in a pending mode-end request is dropped from the game-end list, so that
        // game is sent to win and not to finish.
        if (_gameControllersToModeEndRequest != null) {
            for (int i = 0; i < _gameControllersToModeEndRequest.Length; i++) {
                string gameControllerId = _gameControllersToModeEndRequest[i];
                if (_gameControllersToEndRequest.Contains(gameControllerId)) {
                    _gameControllersToEndRequest.Remove(gameControllerId);
                }
            }
        }
        // Each remaining id goes to finish and is announced with its current tower height.
        // Clearing the list afterwards handles each queued entry only once.
        for (int i = 0; i < _gameControllersToEndRequest.Count; i++) {
            string gameControllerId = _gameControllersToEndRequest[i];

            AbstractGameController gameController = _GetGameControllerById(gameControllerId);
            if (gameController != null) {
                gameController.GoToFinishRequested();
            }

            GameModel gameModel = _gameModels[gameControllerId];
            TowerHeightModel towerHeightModel = gameModel.GetDataModel("TOWER_HEIGHT") as TowerHeightModel;
            if (gameEndRequest != null) {
                gameEndRequest(gameControllerId, towerHeightModel.value);
            }
        }
        _gameControllersToEndRequest.Clear();

        // Every game's PROGRESS model mirrors the progress of the mode-end condition.
        if (_gameModeEndCondition != null) {
            foreach (string gameControllerId in _gameModels.Keys) {
                GameModel gameModel = _gameModels[gameControllerId];
                ProgressModel progressModel = gameModel.GetDataModel("PROGRESS") as ProgressModel;
                progressModel.value = _gameModeEndCondition.progress;
            }
        }

        // The winning ids go to win and are announced with their tower values, then the pending
        // array is reset to null.
        if (_gameControllersToModeEndRequest != null) {
            foreach (string gameId in _gameControllersToModeEndRequest) {
                _GetGameControllerById(gameId).GoToWinRequested();
            }
            if (gameModeEndRequest != null) {
                gameModeEndRequest(_gameControllersToModeEndRequest, _GetTowerValues(_gameControllersToModeEndRequest));
            }
            _gameControllersToModeEndRequest = null;
        }

        _Update();

        if (_backgrounds != null) {
            foreach (AbstractBackground background in _backgrounds) {
                background.Update();
            }
        }
    }

    /// <summary>
    /// In the base mode, the per-update work only advances the drop speed controller that Init
    /// created.
    /// </summary>
    protected virtual void _Update() {
        _dropSpeedController.Update();
    }

    /// <summary>
    /// Every game gets a BRICK_COUNT model driven by its own BrickCountController. The controller
    /// is kept in a list so that Cleanup can release it, so overrides should call this base method.
    /// </summary>
    protected virtual void _FillGameModel(GameModel gameModel, AbstractGameController gameController) {
        DataModelInt brickCountModel = new DataModelInt();
        gameModel.AddDataModel("BRICK_COUNT", brickCountModel);

        BrickCountController brickCountController = new BrickCountController(brickCountModel);
        gameController.Inject(brickCountController);
        _brickCountControllers.Add(brickCountController);
    }

    protected virtual bool _ShouldCreateHUD(AbstractGameController gameController) {
        return true;
    }

    protected virtual void _CreateHud(GameModel gameModel, AbstractGameController gameController, Rect viewPort) {
    }

    protected virtual BrickGuide _CreateBrickGuide(GameModel gameModel) {
        BrickGuide guide = new BrickGuide(Color.white);
        return guide;
    }

    protected virtual AbstractGamePlayRule _CreateGamePlayRule() {
        return null;
    }

    protected virtual string _GetFinishMessageResourceId() {
        return null;
    }

    protected virtual AbstractTowerCamera _CreateTowerCamera(GameModel gameModel) {
        AbstractTowerCamera camera = new SingleTowerCamera(41.53846f);
        return camera;
    }

    protected virtual TowerPartRemoveChecker _CreateTowerPartRemoveChecker(GameModel gameModel) {
        TowerPartRemoveChecker towerPartRemoveChecker = new TowerPartRemoveOutsideCameraChecker();
        return towerPartRemoveChecker;
    }

    /// <summary>
    /// Only the first mode-end condition is kept. Later calls log an error and leave it unchanged.
    /// </summary>
    protected void _SetGameModeEndCondition(AbstractCondition gameModeEndCondition) {
        if (_gameModeEndCondition != null) {
            Debug.LogError("gameModeEndCondition already exists.");
            return;
        }
        _gameModeEndCondition = gameModeEndCondition;
        _gameModeEndCondition.success += _HandleGameModeEndConditionSuccess;
    }

    /// <summary>
    /// Each game id takes one end condition. A second condition for the same id is logged and
    /// ignored.
    /// </summary>
    protected void _SetEndCondition(AbstractGameController gameController, AbstractCondition endCondition) {
        if (_gameEndConditions.ContainsKey(gameController.id)) {
            Debug.LogError("_gameEndConditions already contains endCondition for gameController with id: " + gameController.id);
            return;
        }
        _gameEndConditions[gameController.id] = endCondition;
        endCondition.success += _HandleGameEndConditionSuccess;
    }

    /// <summary>
    /// The base mode reports a single value: the tower height of the first id, as a one-element
    /// array.
    /// </summary>
    protected virtual float[] _GetTowerValues(string[] ids) {
        GameModel gameModel = _gameModels[ids[0]];
        TowerHeightModel towerHeightModel = gameModel.GetDataModel("TOWER_HEIGHT") as TowerHeightModel;
        return new float[] { towerHeightModel.value };
    }

    protected virtual void _PreGameModeEnd() {
    }

    /// <summary>
    /// Compares the per-game conditions by reference. It returns null when no game registered this
    /// condition.
    /// </summary>
    protected virtual string _GetIdByCondition(AbstractCondition condition) {
        foreach (string gameControllerId in _gameEndConditions.Keys) {
            if (_gameEndConditions[gameControllerId] == condition) {
                return gameControllerId;
            }
        }
        return null;
    }

    protected AbstractGameController _GetGameControllerById(string id) {
        foreach (AbstractGameController gameController in _gameControllers) {
            if (gameController.id == id) {
                return gameController;
            }
        }
        return null;
    }

    protected virtual void _HandleGameStates(Dictionary<AbstractGameController, string> gameStates) {
    }

    /// <summary>
    /// Accepted only during PLAY. A second request before the next update replaces the pending ids.
    /// </summary>
    protected void _OnGameModeEndRequest(string[] ids) {
        if (stateMachine.state != "PLAY") {
            return;
        }
        _gameControllersToModeEndRequest = ids;
    }

    /// <summary>
    /// Acts only during PLAY and switches to END first, so a repeated call is ignored. Tower values
    /// are recomputed from the models, and the match ranks of all games are gathered in the order
    /// the games were added.
    /// </summary>
    protected void _OnGameModeEnd(string[] ids, bool defaultWin = false) {
        if (stateMachine.state != "PLAY") {
            return;
        }

        stateMachine.state = "END";

        List<MatchRankData> matchRankDataList = new List<MatchRankData>();
        foreach (AbstractGameController gameController in _gameControllers) {
            GameModel gameModel = _gameModels[gameController.id];
            DataModelInt matchRank = gameModel.GetDataModel<DataModelInt>("MATCH_RANK");
            matchRankDataList.Add(new MatchRankData(gameController.id, matchRank.value));
        }

        if (gameModeEnd != null) {
            gameModeEnd(ids, _GetTowerValues(ids), matchRankDataList, defaultWin);
        }
    }

    /// <summary>
    /// Accepted during PLAY or INTRO. The same id can be queued more than once and is then handled
    /// once per entry.
    /// </summary>
    protected void _OnGameEndRequest(string id) {
        if (stateMachine.state != "PLAY" && stateMachine.state != "INTRO") {
            return;
        }
        _gameControllersToEndRequest.Add(id);
    }

    /// <summary>
    /// Uses the same state gate as the request. The rank is written to the model before gameEnd is
    /// raised.
    /// </summary>
    protected void _OnGameEnd(string id, bool natural = true) {
        if (stateMachine.state != "PLAY" && stateMachine.state != "INTRO") {
            return;
        }

        GameModel gameModel = _gameModels[id];
        TowerHeightModel towerHeightModel = gameModel.GetDataModel<TowerHeightModel>("TOWER_HEIGHT");
        _UpdateMatchRankOnEnd(id, natural);

        if (gameEnd != null) {
            gameEnd(id, towerHeightModel.value);
        }
    }

    protected virtual void _UpdateMatchRankOnEnd(string id, bool natural) {
        // A natural end ranks the game one below the lowest rank already given, or one below
        // _highestRank if none is given yet. With three games _highestRank is 4, so successive
        // natural ends get 3, then 2, then 1. A game that already has a rank keeps it.
        GameModel gameModel = _gameModels[id];
        if (natural) {
            DataModelInt matchRank = gameModel.GetDataModel<DataModelInt>("MATCH_RANK");
            if (matchRank.value == -1) {
                int matchRankLimit = _highestRank;
                foreach (AbstractGameController gameController in _gameControllers) {
                    int gameControllerMatchRank = _gameModels[gameController.id].GetDataModel<DataModelInt>("MATCH_RANK").value;
                    if (gameControllerMatchRank != -1 && gameControllerMatchRank < matchRankLimit) {
                        matchRankLimit = gameControllerMatchRank;
                    }
                }
                matchRank.value = matchRankLimit - 1;
            }
        }
        else {
            // An unnatural end sets this game to count + 1, with its lock lifted only for the
            // write. It then lowers _highestRank and lowers every assigned rank by one, this
            // game's included. With three games and one natural rank of 3 already given, this game
            // goes from 4 to 3, the other game moves to 2, and _highestRank becomes 3.
            int defaultRank = _gameControllers.Count;
            DataModelInt matchRank = gameModel.GetDataModel<DataModelInt>("MATCH_RANK");
            bool matchRankLocked = matchRank.locked;
            matchRank.locked = false;
            matchRank.value = defaultRank + 1;
            matchRank.locked = matchRankLocked;
            _highestRank--;
            foreach (AbstractGameController gameController in _gameControllers) {
                matchRank = _gameModels[gameController.id].GetDataModel<DataModelInt>("MATCH_RANK");
                if (matchRank.value != -1) {
                    matchRankLocked = matchRank.locked;
                    matchRank.locked = false;
                    matchRank.value = matchRank.value - 1;
                    matchRank.locked = matchRankLocked;
                }
            }
        }
    }

    /// <summary>
    /// Sets the ended flag and queues a mode-end request for the game whose per-game end condition
    /// is this same object.
    /// </summary>
    protected virtual void _HandleGameModeEndConditionSuccess(AbstractCondition condition) {
        _gameModeEnded = true;
        _OnGameModeEndRequest(new string[] { _GetIdByCondition(condition) });
    }

    protected virtual void _HandleGameEndConditionSuccess(AbstractCondition condition) {
        string id = _GetIdByCondition(condition);
        _OnGameEndRequest(id);
    }

    private void _SetWindStrengthMax(float value) {
        if (_windStrengthMaxModel != null) {
            _windStrengthMaxModel.value = value;
        }
    }

    private float _GetWindStrengthMax() {
        if (_windStrengthMaxModel != null) {
            return _windStrengthMaxModel.value;
        }
        return 0;
    }

    private void _SetWindStrengthMin(float value) {
        if (_windStrengthMinModel != null) {
            _windStrengthMinModel.value = value;
        }
    }

    private float _GetWindStrengthMin() {
        if (_windStrengthMinModel != null) {
            return _windStrengthMinModel.value;
        }
        return 0;
    }

    private void _SetRandomInitialWindDirection(int value) {
        if (_initialWindDirectionModel != null) {
            _initialWindDirectionModel.value = value;
        }
    }

    private int _GetInitialWindDirection() {
        if (_initialWindDirectionModel != null) {
            return _initialWindDirectionModel.value;
        }
        return 0;
    }

    /// <summary>
    /// Looks up the level's GameModeModel by id and gives its type as the difficulty to each state
    /// controller that accepts one.
    /// </summary>
    protected virtual void _SetLevelId(string value) {
        _levelId = value;
        foreach (AbstractStateController stateController in _stateControllers.Values) {
            if (stateController is IGameDifficultyInjectable) {
                (stateController as IGameDifficultyInjectable).SetDifficulty(Singleton<GameTypeAndModeManager>.instance.GetSelectModelById<GameModeModel>(levelId).type);
            }
        }
    }
}
