/*
 * Pro-mode desert that reuses DesertBackground's camera, position and parallax constants. It swaps
 * the back ruins for RuinsLayerProBack and gives all three ruins layers a different palette, while
 * the sand and sand-storm layers match the base. Its override does not call base._AddLayers, so
 * the base layers are never created.
 */
using UnityEngine;

public class DesertProBackground : DesertBackground {

    public DesertProBackground(ZoomableCamera zoomableCamera): base(zoomableCamera) {
    
    }

    protected override void _AddLayers() {
        _AddLayer(new RuinsLayerProBack(_camera, ColorUtil.FromHex(0xC82446), ColorUtil.FromHex(0xD72C53), ColorUtil.FromHex32(0xC8244600), ColorUtil.FromHex32(0xC8244600), 0, "BackgroundLandscape", _PARALLAX_MULTIPLIER_RUINS_BACK));
        _AddLayer(new RuinsLayerMiddle(_camera, ColorUtil.FromHex(0x7E163C), ColorUtil.FromHex(0x670E2B), ColorUtil.FromHex32(0x7E163C00), ColorUtil.FromHex32(0x7E163C00), 2, "BackgroundLandscape", _PARALLAX_MULTIPLIER_RUINS_FRONT));
        _AddLayer(new RuinsLayerFront(_camera, ColorUtil.FromHex(0x2E0405), ColorUtil.FromHex(0x2E0405), ColorUtil.FromHex32(0x2E040500), ColorUtil.FromHex32(0x2E040500), 4, "BackgroundLandscape", _PARALLAX_MULTIPLIER_RUINS_FRONT));

        _AddLayer(new SandLayer("DESERT_SAND_BACKGROUND", _camera, "BackgroundLandscape", 1f));
        _AddLayer(new SandStormLayer("DESERT_SAND_STORM_BACK", ColorUtil.FromHex32(_SANDSTORM_COLOR), _camera, "BackgroundLandscape", 1f));
    }
}
