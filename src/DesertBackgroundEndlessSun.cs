/*
 * Sky behind the endless desert, on the Background layer at depth 1, below the depth-2 desert
 * camera. It stacks a DesertGradientLayer, a DesertEndlessGradientsLayer and a SunEndlessLayer,
 * and keeps references to all three so AnimateIn can tween them to a second palette and eclipse
 * the sun, over two seconds or with zero duration. It shares the BACKGROUND camera name and SUN
 * container name with the other sun backgrounds, so constructing it destroys an existing sun
 * container.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DesertBackgroundEndlessSun : AbstractBackground, IAnimatedBackground {
    private const float _ANIMATE_IN_TIME = 2f;

    private const float _PARALLAX_MULTIPLIER_RUINS_BACK = 0.3f;
    private const float _PARALLAX_MULTIPLIER_RUINS_FRONT = 0.5f;

    private SunEndlessLayer _sunLayer;

    private DesertGradientLayer _gradient;
    private DesertEndlessGradientsLayer _gradients;

    public DesertBackgroundEndlessSun(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Background", BackgroundCameraNames.BACKGROUND, BackgroundContainerNames.SUN) {
        _camera.depth = 1f;
        _camera.clearFlags = CameraClearFlags.Depth;

        _container.transform.position = new Vector3(0, 0f, 500f);
    }

    public void AnimateIn(bool instant = false) {
        float time = instant ? 0f : _ANIMATE_IN_TIME;

        _gradient.TweenColors(ColorUtil.FromHex(0x8B1738), ColorUtil.FromHex(0x4A1117), time);
        _gradients.TweenColors(new List<Color> { ColorUtil.FromHex32(0xFF69277E), ColorUtil.FromHex32(0xBB112DA6), ColorUtil.FromHex32(0x9F2631FF) }, time);
        _sunLayer.Eclipse(ColorUtil.FromHex(0xFF641F), time);
    }

    protected override void _AddLayers() {
        _gradient = new DesertGradientLayer(_camera, 0xF4E6B1, 0xFCDB90);
        _AddLayer(_gradient);

        _gradients = new DesertEndlessGradientsLayer(_camera, "BackgroundLandscape", 0.0f, "DESERT_BACKGROUND_ENDLESS_GRADIENTS", new List<Color> { ColorUtil.FromHex32(0xFFF1ACFF), ColorUtil.FromHex32(0xF698DD4C), ColorUtil.FromHex32(0xFCE6CBFF) });
        _AddLayer(_gradients);

        _sunLayer = new SunEndlessLayer(_camera, "BackgroundLandscape", 0f);
        _AddLayer(_sunLayer);
    }
}
