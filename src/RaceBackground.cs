/*
 * Builds the standard race backdrop as a stack of layers: a sky gradient, far clouds, islands, two
 * nearer cloud bands and waves. The constructor leaves camera depth and clear flags at whatever
 * the base sets.
 */
using UnityEngine;

public class RaceBackground : AbstractBackground
{
    private const int _WAVES_START_Y = 3;
    private const int _WAVES_HEIGHT = 2;
    private const float _WAVES_MAX_SCALE = 0.5f;
    private const float _WAVES_MIN_SCALE = 0.2f;
    /// <summary>
    /// Parallax multipliers grow from the far clouds (0.2) through the islands (0.3) and the two
    /// cloud bands (0.6, 0.8), matching their order in _AddLayers.
    /// </summary>
    private const float _PARALLAX_MULTIPLIER_ISLANDS = 0.3f;
    private const float _PARALLAX_MULTIPLIER_BACKGROUND_CLOUDS = 0.2f;
    private const float _PARALLAX_MULTIPLIER_CLOUDS1 = 0.6f;
    private const float _PARALLAX_MULTIPLIER_CLOUDS2 = 0.8f;
    
    //======================================================================

    public RaceBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Background", "BackgroundCamera", "BackgroundContainer")
    {
    }

    //======================================================================

    protected override void _AddLayers()
    {
        // Each colour channel is a 0-255 value divided by 255 to get Unity's 0-1 range, e.g.
        // 108/255 is about 0.42.
        _AddLayer(new GradientLayer(_camera, new Color(108f/255f, 152f/255f, 223f/255f), new Color(179f/255f, 196f/255f, 251f/255f), new Color(125f/255f, 192f/255f, 239f/255f)));
        var cloudAssetNames = new string[] {"RACE_LARGE_CLOUD1", "RACE_LARGE_CLOUD2"};
        _AddLayer(new CloudLayer(cloudAssetNames, 0.15f, 0.25f, 0f, 0f, _camera, "BackgroundClouds", _PARALLAX_MULTIPLIER_BACKGROUND_CLOUDS, Color.white));
        _AddLayer(new IslandsLayer(_camera, "BackgroundLandscape", _PARALLAX_MULTIPLIER_ISLANDS));
        cloudAssetNames = new [] {"RACE_CLOUD1", "RACE_CLOUD2", "RACE_CLOUD3", "RACE_CLOUD4", "RACE_CLOUD5", "RACE_CLOUD6"};
        _AddLayer(new CloudLayer(cloudAssetNames, 0.4f, 0.5f, 0.5f, 2f, _camera, "Clouds1", _PARALLAX_MULTIPLIER_CLOUDS1, Color.white));
        cloudAssetNames = new [] {"RACE_CLOUD7", "RACE_CLOUD8", "RACE_CLOUD9", "RACE_CLOUD10"};
        _AddLayer(new CloudLayer(cloudAssetNames, 0.4f, 0.5f, 0.5f, 2f, _camera, "Clouds2", _PARALLAX_MULTIPLIER_CLOUDS2, Color.white));
        // The waves reuse the islands' multiplier so the two layers share one parallax value.
        _AddLayer(new WavesLayer(_WAVES_START_Y, _WAVES_HEIGHT, _WAVES_MAX_SCALE, _WAVES_MIN_SCALE, "BackgroundLandscape", _camera, _PARALLAX_MULTIPLIER_ISLANDS, "WAVE"));
    }
}
