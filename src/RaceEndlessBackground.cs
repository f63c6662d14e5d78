/*
 * Builds the endless-race backdrop from islands, one cloud band and waves, with no gradient of its
 * own. Depth 3 with depth-only clearing lets it draw over the depth-1 gradient and depth-2
 * perspective clouds that sit behind it.
 */
using UnityEngine;

public class RaceEndlessBackground : AbstractBackground
{
    private const int _WAVES_START_Y = 3;
    private const int _WAVES_HEIGHT = 2;
    private const float _WAVES_MAX_SCALE = 0.5f;
    private const float _WAVES_MIN_SCALE = 0.2f;
    private const float _PARALLAX_MULTIPLIER_ISLANDS = 0.3f;
    private const float _PARALLAX_MULTIPLIER_BACKGROUND_CLOUDS = 0.2f;
    private const float _PARALLAX_MULTIPLIER_CLOUDS1 = 0.6f;
    private const float _PARALLAX_MULTIPLIER_CLOUDS2 = 0.8f;
    
    //======================================================================

    public RaceEndlessBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Background", "BackgroundCamera", "BackgroundContainer")
    {
        _camera.depth = 3;
        _camera.clearFlags = CameraClearFlags.Depth;
    }

    //======================================================================

    protected override void _AddLayers()
    {
        _AddLayer(new IslandsEndlessLayer(_camera, "BackgroundLandscape", _PARALLAX_MULTIPLIER_ISLANDS));
        const string assetName1 = "RACE_ENDLESS_CLOUD1";
        const string assetName2 = "RACE_ENDLESS_CLOUD2";
        var cloudAssetNames = new[] { assetName1, assetName2 };
        // This single cloud band uses the nearest cloud sorting layer and multiplier of the
        // standard race setup, with the endless cloud assets.
        _AddLayer(new CloudLayer(cloudAssetNames, 0.4f, 0.5f, 0.2f, 2f, _camera, "Clouds2", _PARALLAX_MULTIPLIER_CLOUDS2, Color.white));
        // Same wave geometry as the standard race background but with the endless wave asset.
        _AddLayer(new WavesLayer(_WAVES_START_Y, _WAVES_HEIGHT, _WAVES_MAX_SCALE, _WAVES_MIN_SCALE, "BackgroundLandscape", _camera, _PARALLAX_MULTIPLIER_ISLANDS, "WAVE_ENDLESS"));
    }
}
