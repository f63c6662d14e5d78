/*
 * Puts endless-mode waves and water in front of the race on a depth-90 camera that clears only
 * depth, so it overlays the background cameras.
 */
using UnityEngine;

public class RaceEndlessForeground : AbstractBackground
{
    private const float _WAVES_START_Y = 2.5f;
    private const float _WAVES_HEIGHT = .5f;
    private const float _WAVES_MAX_SCALE = .7f;
    private const float _WAVES_MIN_SCALE = .5f;

    //======================================================================

    public RaceEndlessForeground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Foreground", "ForegroundCamera", "ForegroundContainer")
    {
        _camera.clearFlags = CameraClearFlags.Depth;
        _camera.depth = 90;
    }

    //======================================================================

    protected override void _AddLayers()
    {
        // Both layers use multiplier 1, and these waves start at 2.5 with height 0.5 rather than
        // the background's 3 and 2.
        _AddLayer(new WavesLayer(_WAVES_START_Y, _WAVES_HEIGHT, _WAVES_MAX_SCALE, _WAVES_MIN_SCALE, "BackgroundLandscapeFront", _camera, 1f, "WAVE_ENDLESS"));
        _AddLayer(new WaterLayer("Wind", _camera, 1f, "WATER_ENDLESS"));
    }
}
