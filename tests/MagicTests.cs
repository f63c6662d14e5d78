/*
 * Builds one or two local game boards, runs them frame by frame on the stub clock, and casts
 * spells by filling a board's spell slot and sending its activate action through the input
 * manager. Probes injected into a board give the tests its current brick, tower and spell line
 * container, so modifiers on bricks and changes to the tower can be checked. The last test instead
 * builds a whole endless survival game through the start's init commands and lets a collected
 * spell lay pieces on the tower.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Spells and curses on boards joined as BoardTests joins one, with the spell caster hooked up as
/// AbstractGameTypeController._SetupGameController hooks it (AddGameController, spellCast to CastSpell)
/// and the spells InitSpellsCommand registers; casts come in as the player's input actions.
/// </summary>
public class MagicTests
{
    /// <summary>
    /// Each board's ordered picker holds only this brick name, and every board stands on this
    /// floor.
    /// </summary>
    private const string _BRICK = "BRICK_O";
    private const string _FLOOR = "FLOOR_RACE";

    /// <summary>
    /// One caster per test instance; every board _CreateBoard makes is registered with it, which is
    /// how a dark spell finds the other boards.
    /// </summary>
    private readonly AbstractSpellCaster _spellCaster = new DefaultSpellCaster();

    [Fact]
    public void LightSpellAppliesItsModifierToTheCastersBrickAndCompletes()
    {
        Fresh.World();
        LocalGameController board = _CreateBoard("KEYBOARD", 0, null);
        Brick brick = _CurrentBrick(board);

        _Cast(board, "SPELL", "PETRIFY", "ACTIVATE_SPELL");
        // Five frames are enough for the spell's effects to run and the modifier to appear.
        _Run(5, board);
        Assert.True(brick.HasModifier<PetrifyBrickModifier>());

        // The next spell's effects only run once the first modifier has completed.
        _Cast(board, "SPELL", "SLOW", "ACTIVATE_SPELL");
        _Run(5, board);
        // The same brick captured before the first cast is checked, so both modifiers sit on one
        // brick.
        Assert.True(brick.HasModifier<SlowBrickModifier>());
    }

    [Fact]
    public void DarkSpellReachesTheOtherBoardsAndNotTheCaster()
    {
        Fresh.World();
        LocalGameController caster = _CreateBoard("KEYBOARD", 0, null);
        // Index 1 puts this board 100 units to the right of the first and on its own tower layer.
        LocalGameController other = _CreateBoard("PAD1", 1, null);
        Brick casterBrick = _CurrentBrick(caster);
        Brick otherBrick = _CurrentBrick(other);

        _Cast(caster, "SPELL_DARK", "ICE", "ACTIVATE_SPELL_DARK");
        // Both boards are updated, since the dark spell acts on the other board.
        _Run(5, caster, other);

        Assert.True(otherBrick.HasModifier<IceBrickModifier>());
        Assert.False(casterBrick.HasModifier<IceBrickModifier>());
    }

    [Fact]
    public void CurseWaveFromAWorldCurseSpawnerCursesTheFallingBrick()
    {
        Fresh.World();
        AbstractWorldCurseSpawnerFactory factory = SharedAgonyLeaderboardHelper.CreateSharedAgony();
        LocalGameController board = _CreateBoard("KEYBOARD", 0, factory.CreateWorldCurseSpawner());
        int wave = 0;
        board.cursesActivated += number => wave = number;

        // The first wave comes after the spawner's pause (at most 20 s); its curse, ice or speed
        // at the first level, goes on the falling brick once the wave's intro effects have run.
        _Run(60 * 21, () => wave > 0, board);
        Assert.Equal(1, wave);
        // Up to three more seconds for the wave's intro effects to finish and the curse to land.
        _Run(60 * 3, () => _Cursed(_BrickNow(board)), board);

        // _Cursed accepts either modifier, since the first-level curse can be ice or speed.
        Assert.True(_Cursed(_BrickNow(board)));
    }

    [Fact]
    public void UndoZapsTheLastPlacedBrickOffTheCastersTowerAndCompletes()
    {
        Fresh.World();
        LocalGameController board = _CreateBoard("KEYBOARD", 0, null);
        _SpellLineProbe probe = new _SpellLineProbe();
        board.Inject(probe);
        // Up to ten seconds for the first falling brick to land and become the tower's last brick.
        _Run(60 * 10, () => probe.tower.GetLastBrick() != null, board);
        Brick placed = probe.tower.GetLastBrick();
        Assert.NotNull(placed);

        _Cast(board, "SPELL", "UNDO", "ACTIVATE_SPELL");
        // Waits until the placed brick is no longer among the tower's parts.
        _Run(60 * 2, () => !probe.tower.towerParts.Contains(placed), board);
        Assert.DoesNotContain(placed, probe.tower.towerParts);

        // The undo has completed: the next spell's effects run.
        Brick falling = _CurrentBrick(board);
        _Cast(board, "SPELL", "PETRIFY", "ACTIVATE_SPELL");
        _Run(5, board);
        Assert.True(falling.HasModifier<PetrifyBrickModifier>());
    }

    [Fact]
    public void CollectingMinibaseInAnEndlessSurvivalGameLaysItsPiecesOnTheTower()
    {
        Fresh.World();
        // Unlike the boards _CreateBoard makes, a whole game type controller is built here, so the
        // start's init commands run in full before the mode is created.
        new InitResourcesCommand().Execute();
        new InitAudioResourcesCommand().Execute();
        new InitBricksCommand().Execute();
        new InitSpellsCommand().Execute();
        new InitEffectTriggersCommand().Execute();
        Singleton<SaveDataManager>.instance.Init();
        new InitPlayerStatsCommand().Execute();
        new InitLeaderboardsCommand().Execute();
        MonoBehaviourSingleton<UserManager>.instance.SetImplementation(new PCUserManager());
        MonoBehaviourSingleton<UserManager>.instance.Init();
        MonoBehaviourSingleton<ControllerManager>.instance.usedControllers = new List<string> { "P1" };
        // The single player's stats record has wizard 0 chosen, matching the one wizard id in the
        // setup.
        Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").chosenWizardId.value = 0;
        var worlds = new List<SelectModel>();
        new InitEndlessSurvivalModeCommand(worlds).Execute();
        // The first world's first game mode is the one these commands register for endless
        // survival.
        var model = (SinglePlayerLeaderboardGameModeModel)((WorldModel)worlds[0]).gameModes[0];
        // Every mode the factory creates has its explanation skipped.
        model.gameModeFactory.preInit += created => created.skipExplanation = true;
        AbstractGameMode mode = model.gameModeFactory.CreateGameMode();
        mode.SetBackgroundFactory(model.menuBackgroundFactory);
        var setup = new GameSetupData();
        setup.inputs = new[] { "P1" };
        setup.wizardIds = new int[1];
        setup.brickPacks = new string[1];

        // The mode's picker draws from IVY, MINIBASE and PETRIFY; the debug selection makes it MINIBASE.
        Settings.debug.spellSelection = new[] { "MINIBASE" };
        _LeaderboardGame game;
        // The selection is cleared before the game starts, so the picker takes it during Init; the
        // finally keeps the forced spell from leaking into later tests even if Init throws.
        try
        {
            game = new _LeaderboardGame(setup, mode, model);
            game.Init();
        }
        finally
        {
            Settings.debug.spellSelection = null;
        }
        game.StartGame();
        // Up to twenty seconds until the mode's state machine reaches PLAY.
        _Run(game, 20 * 60, () => mode.stateMachine.state == "PLAY");
        AbstractGameController board = game.board;
        _SpellLineProbe probe = new _SpellLineProbe();
        board.Inject(probe);
        _Run(game, 10 * 60, () => probe.tower.GetLastBrick() != null);

        // The tower reaches the spell line (moved down onto it): the line is collected and its spell goes to the player, who casts it.
        Bounds brickBounds = probe.tower.GetLastBrick().colliders[0].bounds;
        foreach (BoxCollider2D line in probe.container.GetComponentsInChildren<BoxCollider2D>())
        {
            // Moves each line so its centre sits 0.25 below the top of the last brick's first
            // collider; with a brick top at 3 and a line centre at 10, the line moves by 3 - 0.25
            // - 10 = -7.25 to a centre of 2.75.
            line.transform.position += new Vector3(0f, brickBounds.max.y - 0.25f - line.bounds.center.y);
        }
        DataModelString spell = board.gameModel.GetDataModel<DataModelString>("SPELL");
        _Run(game, 5 * 60, () => spell.value != null);
        Assert.Equal("MINIBASE", spell.value);
        // The action name is the spell action followed by the board id, as _Cast builds it.
        Singleton<InputActionManager>.instance.HandleAction("ACTIVATE_SPELL" + board.id, 1f);
        // The condition is always false, so this runs a full second of frames for the spell to
        // finish.
        _Run(game, 60, () => false);

        List<TowerPart> pieces = probe.tower.towerParts.FindAll(part => part is TowerPiece);
        Assert.Equal(2, pieces.Count);
        // MINIBASE lays two pieces, one either side of x = 0.
        Assert.True(pieces[0].globalPosition.x < 0f && pieces[1].globalPosition.x > 0f);
    }

    /// <summary>
    /// Each frame ticks the clock first, then updates the game; the board overload below updates
    /// first and ticks after.
    /// </summary>
    private static void _Run(AbstractGameTypeController game, int frames, System.Func<bool> done)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Stubs.Engine.Tick(1f / 60f);
            game.Update();
            game.FixedUpdate();
        }
    }

    private class _LeaderboardGame : SinglePlayerLeaderboardGameTypeController
    {
        public _LeaderboardGame(GameSetupData setup, AbstractGameMode mode, SinglePlayerLeaderboardGameModeModel model)
            : base(setup, "P1", mode, model, MonoBehaviourSingleton<UserManager>.instance.currentUser) { }
        /// <summary>
        /// The board created for the single input "P1".
        /// </summary>
        public AbstractGameController board { get { return _gameControllers["P1"]; } }
    }

    /// <summary>
    /// Receives the spell line container and the tower when injected into a board.
    /// </summary>
    private class _SpellLineProbe : ISpellCollecterContainerInjectable, ITowerInjectable
    {
        public GameObject container;
        public Tower tower;

        public void SetSpellCollecterContainer(GameObject spellCollecterContainer)
        {
            container = spellCollecterContainer;
        }

        public void SetTower(Tower towerIn)
        {
            tower = towerIn;
        }
    }

    private static bool _Cursed(Brick brick)
    {
        // Null means the board had no brick at that moment, which counts as not cursed.
        return brick != null && (brick.HasModifier<IceBrickModifier>() || brick.HasModifier<FastBrickModifier>());
    }

    private LocalGameController _CreateBoard(string id, int index, AbstractWorldCurseSpawner worldCurseSpawner)
    {
        // The spell manager keeps its spells between boards and tests, so these commands run only
        // when PETRIFY is not yet registered.
        if (!Singleton<SpellManager>.instance.HasSpell("PETRIFY"))
        {
            new InitResourcesCommand().Execute();
            new InitBricksCommand().Execute();
            new InitSpellsCommand().Execute();
        }

        // The spawner knows every registered resource name and spawns only for this board's id.
        LocalWorldObjectSpawner spawner = new LocalWorldObjectSpawner();
        foreach (string resourceName in Singleton<ResourceManager>.instance.resourceNames)
        {
            spawner.AddResource(resourceName);
        }
        spawner.AddTarget(id);

        LocalGameController board = new LocalGameController(id, null);
        GameModel gameModel = new GameModel();
        DataModelFloat dropSpeed = new DataModelFloat();
        dropSpeed.value = 2f;
        // Drop speed 2; the wind values stay at their defaults.
        gameModel.AddDataModel("DROP_SPEED", dropSpeed);
        gameModel.AddDataModel("WIND_STRENGTH_MAX", new DataModelFloat());
        gameModel.AddDataModel("WIND_STRENGTH_MIN", new DataModelFloat());
        gameModel.AddDataModel("RANDOM_WIND_DIR", new DataModelInt());
        gameModel.AddDataModel("TOWER_HEIGHT", new TowerHeightModel());
        gameModel.AddDataModel("CAMERA_OFFSET", new DataModelFloat());
        gameModel.AddDataModel("SPELL", new DataModelString());
        gameModel.AddDataModel("SPELL_DARK", new DataModelString());
        gameModel.AddDataModel("SPELL_PREVIEW", new DataModelString());
        gameModel.AddDataModel("NEXT_BRICK", new DataModelString());
        DataModelString player = new DataModelString();
        // The player data model holds the board's own id.
        player.value = id;
        gameModel.AddDataModel("PLAYER", player);
        board.gameModel = gameModel;

        board.SetBrickPicker(new OrderedBrickPicker(new string[] { _BRICK }, 0));
        board.SetFloorFactory(new FloorFactory(_FLOOR, 12.5f));
        // The spell container spawner reads the same tower height model the board's game model
        // holds.
        board.SetSpellContainerSpawner(new SpellContainerSpawner(gameModel.GetDataModel<TowerHeightModel>("TOWER_HEIGHT"), 0f));
        board.SetWorldCurseSpawner(worldCurseSpawner);
        board.towerCamera = new SingleTowerCamera(41.53846f);
        board.brickGuide = new BrickGuide(Color.white);
        board.SetTowerPartRemoveChecker(new TowerPartRemoveOutsideCameraChecker());

        board.worldObjectRequest += (gameController, worldObject, resourceName, position, layer, colliderLayer, scale) =>
            spawner.SpawnGameObjectForWorldObject(worldObject, resourceName, gameController.id, position, layer, colliderLayer, scale);
        spawner.worldObjectSpawned += (go, resourceName, targetId) => board.SetSpawnedWorldObject(go, resourceName);
        // State requests go straight to the requesting board's own state machine.
        board.stateRequest += (gameController, state, data) => gameController.stateMachine.ChangeState(state, data);

        GameSetupModel gameSetup = new GameSetupModel();
        gameSetup.brickHorizontalMoveLimit = 4f;
        // The setup is locked before Init receives it.
        gameSetup.Lock();
        // Origin x is index * 100 and the layer is "Tower" plus index + 1, so index 0 gives Tower1
        // at x = 0.
        board.Init(gameSetup, new Vector3(index * 100f, 0f), new Rect(0f, 0f, 1f, 1f), LayerMask.NameToLayer("Tower" + (index + 1)), index, 0, "_DEFAULT_PACK", null, 2);
        _spellCaster.AddGameController(board);
        // Spells the board casts go to the shared caster, with the casting board passed along so
        // light spells act on it and dark spells on the others.
        board.spellCast += (gameController, spellName) => _spellCaster.CastSpell(gameController, spellName);

        board.StartIntro();
        board.StartGame();
        // Once intro and game are started, the board must be in GAME before a test uses it.
        Assert.Equal("GAME", board.stateMachine.state);
        return board;
    }

    /// <summary>
    /// The player has the spell in its slot and presses the spell button.
    /// </summary>
    private static void _Cast(LocalGameController board, string slot, string spellName, string action)
    {
        board.gameModel.GetDataModel<DataModelString>(slot).value = spellName;
        Singleton<InputActionManager>.instance.HandleAction(action + board.id, 1f);
    }

    private static Brick _CurrentBrick(LocalGameController board)
    {
        // Up to one second for the board to spawn its first brick.
        _Run(60, () => _BrickNow(board) != null, board);
        Assert.NotNull(_BrickNow(board));
        return _BrickNow(board);
    }

    private static Brick _BrickNow(LocalGameController board)
    {
        // A new probe each call, so the brick returned is the board's brick at this moment.
        _BrickProbe probe = new _BrickProbe();
        board.Inject(probe);
        return probe.brick;
    }

    private static void _Run(int frames, params LocalGameController[] boards)
    {
        _Run(frames, () => false, boards);
    }

    private static void _Run(int frames, System.Func<bool> done, params LocalGameController[] boards)
    {
        // Each frame updates every board and only then ticks the clock, so all boards see the same
        // time within a frame.
        for (int i = 0; i < frames && !done(); i++)
        {
            foreach (LocalGameController board in boards)
            {
                board.Update();
                board.FixedUpdate();
            }
            Stubs.Engine.Tick(1f / 60f);
        }
    }

    private class _BrickProbe : IBrickInjectable
    {
        public Brick brick;

        public void SetBrick(Brick brickIn)
        {
            brick = brickIn;
        }
    }
}
