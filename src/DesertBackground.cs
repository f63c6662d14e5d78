/*
 * Desert landscape background on the Background layer. Its camera renders at depth 2 and clears
 * only depth, so the output of lower-depth cameras stays visible. It shows three ruins layers with
 * parallax multipliers 0.3 and 0.5, a sand layer and a sand-storm layer, all added by _AddLayers
 * during the base constructor. Subclasses reuse the constructor and the protected constants and
 * replace the set of layers.
 */
using UnityEngine;

public class DesertBackground : AbstractBackground {
    protected const float _PARALLAX_MULTIPLIER_RUINS_BACK = 0.3f;
    protected const float _PARALLAX_MULTIPLIER_RUINS_FRONT = 0.5f;

    /// <summary>
    /// Also used by the standard sand-storm layer in both subclasses.
    /// </summary>
    protected const uint _SANDSTORM_COLOR = 0x9B864460;

    public DesertBackground(ZoomableCamera zoomableCamera): base(zoomableCamera, "Background", BackgroundCameraNames.DESERT, BackgroundContainerNames.DESERT) {
        _camera.depth = 2f;
        _camera.clearFlags = CameraClearFlags.Depth;

        _container.transform.position = new Vector3(0, 0f, 400f); 
    }

    protected override void _AddLayers() {
        _AddLayer(new RuinsLayersBack(_camera, ColorUtil.FromHex(0xF4D9B0), ColorUtil.FromHex(0xF7E0BE), ColorUtil.FromHex32(0xF4D9B000), ColorUtil.FromHex32(0xF4D9B000), 0, "BackgroundLandscape", _PARALLAX_MULTIPLIER_RUINS_BACK));
        _AddLayer(new RuinsLayerMiddle(_camera, ColorUtil.FromHex(0xE0AC92), ColorUtil.FromHex(0xD69883), ColorUtil.FromHex32(0xE0AC9200), ColorUtil.FromHex32(0xE0AC9200), 2, "BackgroundLandscape", _PARALLAX_MULTIPLIER_RUINS_FRONT));
        _AddLayer(new RuinsLayerFront(_camera, ColorUtil.FromHex(0xC47464), ColorUtil.FromHex(0xC47464), ColorUtil.FromHex32(0xC4746400), ColorUtil.FromHex32(0xC4746400), 4, "BackgroundLandscape", _PARALLAX_MULTIPLIER_RUINS_FRONT));

        _AddLayer(new SandLayer("DESERT_SAND_BACKGROUND", _camera, "BackgroundLandscape", 1f));
        _AddLayer(new SandStormLayer("DESERT_SAND_STORM_BACK", ColorUtil.FromHex32(_SANDSTORM_COLOR), _camera, "BackgroundLandscape", 1f));
    }
}
