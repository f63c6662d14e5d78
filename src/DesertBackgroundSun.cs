/*
 * Static sky behind the desert, on the Background layer at depth 1 with its container at z 500. It
 * adds a DesertGradientLayer, a DesertGradientsLayer from the DESERT_BACKGROUND_GRADIENTS resource
 * and a SunLayer, in that order. Because it uses the SUN container name, it replaces any existing
 * sun container.
 */
using UnityEngine;

public class DesertBackgroundSun : AbstractBackground {
    private const float _PARALLAX_MULTIPLIER_RUINS_BACK = 0.3f;
    private const float _PARALLAX_MULTIPLIER_RUINS_FRONT = 0.5f;

    private SunLayer _sunLayer;

    private DesertGradientLayer _gradient;

    public DesertBackgroundSun(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Background", BackgroundCameraNames.BACKGROUND, BackgroundContainerNames.SUN) {
        _camera.depth = 1f;
        _camera.clearFlags = CameraClearFlags.Depth;

        _container.transform.position = new Vector3(0, 0f, 500f);
    }

    protected override void _AddLayers() {
        _gradient = new DesertGradientLayer(_camera, 0xF4E6B1, 0xFCDB90);
        _AddLayer(_gradient);

        _AddLayer(new DesertGradientsLayer(_camera, "BackgroundLandscape", 0.0f, "DESERT_BACKGROUND_GRADIENTS"));

        _sunLayer = new SunLayer(_camera, "BackgroundLandscape", 0f);
        _AddLayer(_sunLayer);
    }
}
