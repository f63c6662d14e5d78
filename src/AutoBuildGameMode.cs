/*
 * A multiplayer race mode in which each game builds toward a target height of 200 above a water
 * line at -8.5. _Init sets the water material cutoff, adds a splash effect beside clipping in the
 * GAME and ROOF states, and registers a last-compound condition as the mode-end condition. Each
 * game gets race models, a RaceHUD and a brick guide bounded below by the water height. An FPS
 * tracking view, created in the constructor, collects every game's tower height and brick count.
 */
using UnityEngine;

public class AutoBuildGameMode : AbstractMultiPlayerGameMode {

    public const float WATER_HEIGHT = -8.5f;

    private FPSTrackingView _fpsTrackingView;

    public AutoBuildGameMode() {
        _fpsTrackingView = new FPSTrackingView();
    }

    protected override void _Init() {
        base._Init();

        Material waterMaterial = (Material)Singleton<ResourceManager>.instance.GetRawByName("BRICK_WATER_MATERIAL");
        MaterialUtil.AddMaterial(this, waterMaterial);
        waterMaterial.SetFloat("_Cutoff", WATER_HEIGHT);

        // Replaces the dictionary built in the base Init, so both states get these same two effect
        // types.
        _brickEffectTypesByState = new System.Collections.Generic.Dictionary<string, System.Type[]>();
        System.Collections.Generic.List<System.Type> effects = new System.Collections.Generic.List<System.Type>();
        effects.Add(typeof(BrickClipper));
        effects.Add(typeof(BrickSplash));
        _brickEffectTypesByState.Add("ROOF", effects.ToArray());
        _brickEffectTypesByState.Add("GAME", effects.ToArray());

        _endCondition = new LastCompoundCondition();
        _SetGameModeEndCondition(_endCondition);
    }

    protected override void _Cleanup() {
        base._Cleanup();

        if (_fpsTrackingView != null) {
            _fpsTrackingView.Cleanup();
        }
    }

    protected override void _InitStateControllers() {
        base._InitStateControllers();

        // The countdown controller receives the music resources here, so SetMusicResources must be
        // called before Init.
        AddStateController("COUNTDOWN", new RaceGameModeCountDownController(_musicResources));
    }

    protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController) {
        base._FillGameModel(gameModel, gameController);

        // BRICK_COUNT exists here because the base method added it. TARGET_HEIGHT, added below, is
        // what the base passes to the spell container spawner.
        DataModelInt brickCount = gameModel.GetDataModel<DataModelInt>("BRICK_COUNT");

        DataModelFloat targetHeight = new DataModelFloat();
        targetHeight.value = 200f;
        DataModelFloat winningXPosition = new DataModelFloat();

        gameModel.AddDataModel("TARGET_HEIGHT", targetHeight);
        gameModel.AddDataModel("RANK", new DataModelInt());
        gameModel.AddDataModel("WINNING_X_POS", winningXPosition);

        if (_fpsTrackingView != null) {
            _fpsTrackingView.AddTowerHeightModel(gameModel.GetDataModel("TOWER_HEIGHT") as TowerHeightModel);
            _fpsTrackingView.AddBrickCountModel(brickCount);
        }
    }

    protected override void _CreateHud(GameModel gameModel, AbstractGameController gameController, UnityEngine.Rect viewPort) {
        AbstractHUD hud = new RaceHUD(gameModel, viewPort, gameController.id);
        gameController.SetHud(hud);
    }

    protected override BrickGuide _CreateBrickGuide(GameModel gameModel) {
        return new BrickGuide(new Color(0.52156866f, 0.69411767f, 1f, 0.75f)) { minBottom = WATER_HEIGHT };
    }

    /// <summary>
    /// Overrides the base step without calling it, so each update only advances the FPS tracking
    /// view.
    /// </summary>
    protected override void _Update() {
        if (_fpsTrackingView != null) {
            _fpsTrackingView.Update();
        }
    }
}
