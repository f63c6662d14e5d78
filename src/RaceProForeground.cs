/*
 * Adds the pro-race foreground on a depth-90 camera that clears only depth: waves and pro water,
 * plus rain and a wind zone on the RainForeground sorting layer. SetGameModel reads the same
 * RANDOM_WIND_DIR value as the pro background and steers this rain and wind zone with it, so given
 * the same model both cameras share one direction.
 */
using UnityEngine;

public class RaceProForeground : AbstractBackground, IGameModelInjectable
{
    private const float _WAVES_START_Y = 2.5f;
    private const float _WAVES_HEIGHT = 0.5f;
    private const float _WAVES_MAX_SCALE = 0.7f;
    private const float _WAVES_MIN_SCALE = 0.5f;

    //======================================================================

    private RainLayer _rainLayer;
    private WindZoneLayer _windZoneLayer;
    private int _windDirection = 1;

    //======================================================================

    public RaceProForeground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Foreground", "ForegroundCamera", "ForegroundContainer")
    {
        _camera.clearFlags = CameraClearFlags.Depth;
        _camera.depth = 90;
    }

    public void SetGameModel(GameModel gameModel)
    {
        _windDirection = gameModel.GetDataModel<DataModelInt>("RANDOM_WIND_DIR").value;

        // If this is called before _AddLayers, the direction is stored but the layers are not
        // updated here.
        if (_rainLayer != null && _windZoneLayer != null)
        {
            _rainLayer.SetWindDirection(_windDirection);
            _windZoneLayer.SetWindDirection(_windDirection);
        }
    }

    //======================================================================

    protected override void _AddLayers()
    {
        // Unlike the other foregrounds, the waves sit on the Wind sorting layer along with the
        // water.
        _AddLayer(new WavesLayer(_WAVES_START_Y, _WAVES_HEIGHT, _WAVES_MAX_SCALE, _WAVES_MIN_SCALE, "Wind", _camera, 1f, "WAVE"));
        _AddLayer(new WaterLayer("Wind", _camera, 1f, "WATERPRO"));
        _rainLayer = new RainLayer("RAIN_PARTICLES", "RainForeground", 0);
        _AddLayer(_rainLayer);
        _windZoneLayer = new WindZoneLayer("RainForeground", 0);
        _AddLayer(_windZoneLayer);
    }
}
