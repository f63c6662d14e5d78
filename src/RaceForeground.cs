/*
 * Overlays standard race waves and water on a depth-90 camera that clears only depth, so earlier
 * cameras' output stays visible underneath.
 */
using UnityEngine;

public class RaceForeground : AbstractBackground
{
    private const float _WAVES_START_Y = 2.5f;
    private const float _WAVES_HEIGHT = .5f;
    private const float _WAVES_MAX_SCALE = .7f;
    private const float _WAVES_MIN_SCALE = .5f;

    //======================================================================

    public RaceForeground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Foreground", "ForegroundCamera", "ForegroundContainer")
    {
        _camera.clearFlags = CameraClearFlags.Depth;
        _camera.depth = 90;
    }

    //======================================================================

    protected override void _AddLayers()
    {
        // Both layers use multiplier 1, unlike the 0.3 of the background waves, and the waves use
        // the smaller 2.5 start, 0.5 height and 0.5-0.7 scale range.
        _AddLayer(new WavesLayer(_WAVES_START_Y, _WAVES_HEIGHT, _WAVES_MAX_SCALE, _WAVES_MIN_SCALE, "BackgroundLandscapeFront", _camera, 1f, "WAVE"));
        _AddLayer(new WaterLayer("Wind", _camera, 1f, "WATER"));
    }
}
