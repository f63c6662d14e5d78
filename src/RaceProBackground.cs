/*
 * Builds the stormy pro-race backdrop and drives its lightning and wind. Update counts elapsed
 * time and, at a random interval, flashes the lightning layer and the islands together, except
 * while the game controller reports the INTRO state. SetGameModel reads the shared wind direction
 * and pushes it to the rain and wind-zone layers. Both rely on _AddLayers having stored those
 * layers in fields.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class RaceProBackground : AbstractBackground, IGameControllerInjectable, IGameModelInjectable
{
    private const int _WAVES_START_Y = 3;
    private const int _WAVES_HEIGHT = 2;
    private const float _WAVES_MAX_SCALE = 0.5f;
    private const float _WAVES_MIN_SCALE = .2f;
    private const float _LIGHTNING_INTERVAL_MIN = 5f;
    private const float _LIGHTNING_INTERVAL_MAX = 14f;
    private const float _PARALLAX_MULTIPLIER_ISLANDS = 0.3f;
    private const float _PARALLAX_MULTIPLIER_BACKGROUND_CLOUDS = 0.2f;
    private const float _PARALLAX_MULTIPLIER_CLOUDS1 = 0.6f;
    private const float _PARALLAX_MULTIPLIER_CLOUDS2 = 0.8f;
    private const float _WATER_HEIGHT = 6f;

    //======================================================================

    private float _time;
    private float _lightningInterval;
    private LightningLayer _lightningLayer;
    private IslandsProLayer _islandsLayer;
    private AbstractGameController _gameController;
    private WindZoneLayer _windLayer;
    private RainLayer _rainLayer;
    private int _windDirection = 1;

    //======================================================================

    public RaceProBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Background", "BackgroundCamera", "BackgroundContainer")
    {
        // Unity's float Random.Range picks a value from 5 to 14, so the first flash comes 5 to 14
        // seconds in.
        _lightningInterval = Random.Range(_LIGHTNING_INTERVAL_MIN, _LIGHTNING_INTERVAL_MAX);
    }

    public override void Cleanup()
    {
        base.Cleanup();
    }

    public override void Update()
    {
        base.Update();

        _time += Time.deltaTime;
        
        // Example: with an interval of 7.3 s at 60 fps, about 438 frames pass before this is true.
        if (_time >= _lightningInterval)
        {
            // With no controller injected, lightning is never held back. During INTRO _time keeps
            // growing, so the flash fires on the first frame after the intro ends.
            if (_gameController == null || _gameController.stateMachine.state != "INTRO")
            {
                _time = 0;
                _lightningInterval = Random.Range(_LIGHTNING_INTERVAL_MIN, _LIGHTNING_INTERVAL_MAX);
                _lightningLayer.DoLightning();
                _islandsLayer.DoLightning();
            }
        }
    }

    public void SetGameController(AbstractGameController gameController)
    {
        _gameController = gameController;
    }

    public void SetGameModel(GameModel gameModel)
    {
        // The default direction of 1 stays if this is never called.
        _windDirection = gameModel.GetDataModel<DataModelInt>("RANDOM_WIND_DIR").value;

        // Before _AddLayers has run, the value is only stored here, not forwarded.
        if (_rainLayer != null && _windLayer != null)
        {
            _rainLayer.SetWindDirection(_windDirection);
            _windLayer.SetWindDirection(_windDirection);
        }
    }

    //======================================================================

    protected override void _AddLayers()
    {
        _AddLayer(new GradientLayer(_camera, new Color(49f / 255, 21f / 255, 138f / 255), new Color(13f / 255, 119f / 255, 154f / 255), new Color(37f / 255, 25f / 255, 126f / 255)));
        var cloudAssetNames = new[] { "PRO_RACE_CLOUD", "PRO_RACE_CLOUD" };
        _AddLayer(new CloudLayer(cloudAssetNames, 0.15f, 0.25f, 0f, 0f, _camera, "BackgroundClouds", _PARALLAX_MULTIPLIER_BACKGROUND_CLOUDS, Color.white));
        _lightningLayer = new LightningLayer("BackgroundLandscape", _camera, 0);
        _AddLayer(_lightningLayer);
        // The water gradient reuses the sky's first two colours in reverse order.
        _AddLayer(new WaterGradientLayer("BackgroundLandscapeFront", _camera, _PARALLAX_MULTIPLIER_ISLANDS, new Color(13f / 255, 119f / 255, 154f / 255), new Color(49f / 255, 21f / 255, 138f / 255)));
        _islandsLayer = new IslandsProLayer(_camera, "BackgroundLandscapeFront", _PARALLAX_MULTIPLIER_ISLANDS);
        _AddLayer(_islandsLayer);
        _AddLayer(new WavesLayer(_WAVES_START_Y, _WAVES_HEIGHT, _WAVES_MAX_SCALE, _WAVES_MIN_SCALE, "BackgroundLandscapeFront", _camera, _PARALLAX_MULTIPLIER_ISLANDS, "WAVE"));
        _rainLayer = new RainLayer("RAIN_PARTICLES_BACKGROUND", "BackgroundLandscape", 0);
        _AddLayer(_rainLayer);
        // Lightning, rain and wind zone all use multiplier 0 on the landscape sorting layer.
        _windLayer = new WindZoneLayer("BackgroundLandscape", 0);
        _AddLayer(_windLayer);
    }
}
