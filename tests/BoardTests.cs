using UnityEngine;
using Xunit;

/// <summary>
/// One local board joined as AbstractGameMode.AddGameController and
/// AbstractGameTypeController._SetupGameController join it (game model, the mode's Set* calls, the
/// local world object spawner, Init, state requests answered), run by the stand-in's frames, with
/// the game's bricks and floor (their shapes are the asset data of Resources/PrefabShapes.txt).
/// </summary>
[Collection("StateManager")]
public class BoardTests
{
    private const string _BRICK = "BRICK_O";
    private const string _FLOOR = "FLOOR_RACE";
    private const string _NO_FLOOR = "BOARD_TEST_NO_FLOOR";
    private const float _FLOOR_HEIGHT = 12.5f;
    private const string _ID = "KEYBOARD";

    private LocalGameController _board;
    private GameModel _gameModel;
    private LocalWorldObjectSpawner _spawner;

    [Fact]
    public void PlacedBrickGrowsTheTower()
    {
        _CreateBoard(_FLOOR, null);

        _Run(600, () => _gameModel.GetDataModel<DataModelInt>("BRICK_COUNT").value > 0);

        Assert.True(_gameModel.GetDataModel<DataModelInt>("BRICK_COUNT").value >= 1);
        Assert.True(_gameModel.GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value > 1.5f);
        _board.Cleanup();
    }

    [Fact]
    public void BrickBelowTheCameraIsDroppedAndCostsHealth()
    {
        DataModelInt health = new DataModelInt(false);
        health.value = 3;
        // A floor without a shape: the falling brick goes past the camera's bottom.
        _CreateBoard(_NO_FLOOR, health);

        // The limit is 900 frames, which is 15 seconds at 1/60 s. The loop stops on the first loss
        // of health, so the asserts below see the state right after health goes from 3 to 2.
        _Run(900, () => health.value < 3);

        Assert.Equal(2, health.value);
        Assert.Equal(0, _gameModel.GetDataModel<DataModelInt>("BRICK_COUNT").value);
        _board.Cleanup();
    }

    private void _CreateBoard(string floorResource, DataModelInt health)
    {
        Fresh.World();
        _PrepareResources();

        _spawner = new LocalWorldObjectSpawner();
        // Every name registered by _PrepareResources, _NO_FLOOR included, is offered to the
        // spawner, so the spawner has to be built after that registration.
        foreach (string resourceName in Singleton<ResourceManager>.instance.resourceNames)
        {
            _spawner.AddResource(resourceName);
        }
        _spawner.AddTarget(_ID);

        _board = new LocalGameController(_ID, null);

        // The models AbstractGameMode.AddGameController gives every board.
        _gameModel = new GameModel();
        DataModelFloat dropSpeed = new DataModelFloat();
        dropSpeed.value = 10f;
        _gameModel.AddDataModel("DROP_SPEED", dropSpeed);
        _gameModel.AddDataModel("WIND_STRENGTH_MAX", new DataModelFloat());
        _gameModel.AddDataModel("WIND_STRENGTH_MIN", new DataModelFloat());
        _gameModel.AddDataModel("RANDOM_WIND_DIR", new DataModelInt());
        _gameModel.AddDataModel("TOWER_HEIGHT", new TowerHeightModel());
        _gameModel.AddDataModel("CAMERA_OFFSET", new DataModelFloat());
        _gameModel.AddDataModel("SPELL", new DataModelString());
        _gameModel.AddDataModel("SPELL_PREVIEW", new DataModelString());
        _gameModel.AddDataModel("NEXT_BRICK", new DataModelString());
        DataModelString player = new DataModelString();
        player.value = _ID;
        _gameModel.AddDataModel("PLAYER", player);
        DataModelInt brickCount = new DataModelInt();
        _gameModel.AddDataModel("BRICK_COUNT", brickCount);
        _board.Inject(new BrickCountController(brickCount));
        if (health != null)
        {
            // As the survival modes: each dropped brick costs one health.
            _gameModel.AddDataModel("HEALTH", health);
            _board.Inject(new HealthController(health, null));
        }
        _board.gameModel = _gameModel;

        _board.SetBrickPicker(new OrderedBrickPicker(new string[] { _BRICK }, 0));
        _board.SetFloorFactory(new FloorFactory(floorResource, _FLOOR_HEIGHT));
        _board.SetSpellContainerSpawner(new SpellContainerSpawner(_gameModel.GetDataModel<TowerHeightModel>("TOWER_HEIGHT"), 0f));
        _board.towerCamera = new SingleTowerCamera(41.53846f);
        _board.brickGuide = new BrickGuide(Color.white);
        _board.SetTowerPartRemoveChecker(new TowerPartRemoveOutsideCameraChecker());

        // These handlers close the loop. The board asks for a world object, the spawner creates it
        // for target _ID, and the spawner's event hands the GameObject back through
        // SetSpawnedWorldObject. State requests go straight to the requesting board's own state
        // machine.
        _board.worldObjectRequest += (gameController, worldObject, resourceName, position, layer, colliderLayer, scale) =>
            _spawner.SpawnGameObjectForWorldObject(worldObject, resourceName, gameController.id, position, layer, colliderLayer, scale);
        _spawner.worldObjectSpawned += (go, resourceName, targetId) => _board.SetSpawnedWorldObject(go, resourceName);
        _board.stateRequest += (gameController, state, data) => gameController.stateMachine.ChangeState(state, data);

        GameSetupModel gameSetup = new GameSetupModel();
        gameSetup.brickHorizontalMoveLimit = 4f;
        gameSetup.Lock();
        // Init gets the world origin, the full viewport Rect(0, 0, 1, 1) and the Tower1 layer. The
        // setup model is locked before it is passed in.
        _board.Init(gameSetup, Vector3.zero, new Rect(0f, 0f, 1f, 1f), LayerMask.NameToLayer("Tower1"), 0, 0, "_DEFAULT_PACK", null, 1);

        Assert.True(_board.ready);
        _board.StartIntro();
        _board.StartGame();
        Assert.Equal("GAME", _board.stateMachine.state);
    }

    private void _Run(int frames, System.Func<bool> done)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            _board.Update();
            _board.FixedUpdate();
            Stubs.Engine.Tick(1f / 60f);
        }
    }

    private static void _PrepareResources()
    {
        // The game's resources and bricks, as the start registers them.
        new InitResourcesCommand().Execute();
        new InitBricksCommand().Execute();
        Singleton<ResourceManager>.instance.RegisterResource(_NO_FLOOR, "Test/" + _NO_FLOOR);
    }
}
