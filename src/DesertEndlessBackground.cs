/*
 * Endless-mode desert. It keeps DesertBackground's camera setup (depth 2, container at z 400) but
 * replaces its layers and adds AnimateIn. Its _AddLayers override does not call the base version,
 * so only the layers listed here exist. It stores the three ruins layers because AnimateIn tweens
 * them to a second palette.
 */
using DG.Tweening;
using UnityEngine;

public class DesertEndlessBackground : DesertBackground, IAnimatedBackground {
    private const float _ANIMATE_IN_TIME = 2f;

    /// <summary>
    /// These give slower parallax than the inherited 0.3 and 0.5; the back value also drives the
    /// two endless sand layers.
    /// </summary>
    protected const float _ENDLESS_PARALLAX_MULTIPLIER_RUINS_BACK = 0.1f;
    protected const float _ENDLESS_PARALLAX_MULTIPLIER_RUINS_FRONT = 0.3f;

    private RuinsLayerProBack _ruinsLayerProBack;
    private RuinsLayerMiddle _ruinsLayerMiddle;
    private RuinsLayerFront _ruinsLayerFront;

    public DesertEndlessBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera) {

    }

    /// <summary>
    /// The ruins fields are set in _AddLayers, which runs inside the base constructor, so this can
    /// be called right after construction. When instant is true, the duration is 0 instead of two
    /// seconds.
    /// </summary>
    public void AnimateIn(bool instant = false) {
        float time = instant ? 0f : _ANIMATE_IN_TIME;

        _ruinsLayerProBack.TweenColors(ColorUtil.FromHex(0x9B1D33), ColorUtil.FromHex(0xAE1F3D), ColorUtil.FromHex32(0xAE1F3DFF), ColorUtil.FromHex32(0xAE1F3DFF), time);
        _ruinsLayerMiddle.TweenColors(ColorUtil.FromHex(0x66151D), ColorUtil.FromHex(0x4B0F19), ColorUtil.FromHex32(0xF89C2CFF), ColorUtil.FromHex32(0xF89C2C00), time);
        _ruinsLayerFront.TweenColors(ColorUtil.FromHex(0x2C0609), ColorUtil.FromHex(0x2C0609), ColorUtil.FromHex32(0x2C060900), ColorUtil.FromHex32(0x2C060900), time);
    }

    protected override void _AddLayers() {
        _ruinsLayerProBack = new RuinsLayerProBack(_camera, ColorUtil.FromHex(0xF4D9B0), ColorUtil.FromHex(0xF7E0BE), ColorUtil.FromHex32(0xF4D9B000), ColorUtil.FromHex32(0xF4D9B000), 0, "BackgroundLandscape", _ENDLESS_PARALLAX_MULTIPLIER_RUINS_BACK);
        _AddLayer(_ruinsLayerProBack);

        _ruinsLayerMiddle = new RuinsLayerMiddle(_camera, ColorUtil.FromHex(0xE0AC92), ColorUtil.FromHex(0xD69883), ColorUtil.FromHex32(0xE0AC9200), ColorUtil.FromHex32(0xE0AC9200), 2, "BackgroundLandscape", _ENDLESS_PARALLAX_MULTIPLIER_RUINS_FRONT);
        _AddLayer(_ruinsLayerMiddle);

        _ruinsLayerFront = new RuinsLayerFront(_camera, ColorUtil.FromHex(0xC47464), ColorUtil.FromHex(0xC47464), ColorUtil.FromHex32(0xC4746400), ColorUtil.FromHex32(0xC4746400), 4, "BackgroundLandscape", _ENDLESS_PARALLAX_MULTIPLIER_RUINS_FRONT);
        _AddLayer(_ruinsLayerFront);

        // The endless sand and storm pair moves at the slow back multiplier, while the standard
        // pair below moves at 1, as in DesertBackground.
        _AddLayer(new SandLayer("DESERT_ENDLESS_SAND_BACKGROUND", _camera, "BackgroundLandscape", _ENDLESS_PARALLAX_MULTIPLIER_RUINS_BACK));
        _AddLayer(new SandStormLayer("DESERT_SAND_STORM_BACKGROUND", ColorUtil.FromHex32(0x4A0E18FF), _camera, "BackgroundLandscape", _ENDLESS_PARALLAX_MULTIPLIER_RUINS_BACK));

        _AddLayer(new SandLayer("DESERT_SAND_BACKGROUND", _camera, "BackgroundLandscape", 1f));
        _AddLayer(new SandStormLayer("DESERT_SAND_STORM_BACK", ColorUtil.FromHex32(_SANDSTORM_COLOR), _camera, "BackgroundLandscape", 1f));
    }
}
