/*
 * Pro-mode sky, built like DesertBackgroundSun: depth 1, container at z 500, and the same camera
 * and SUN container names, so it replaces any existing sun container. It differs in the gradient's
 * two colour values, the DESERT_BACKGROUND_PRO_GRADIENTS resource and its SunProLayer.
 */
using UnityEngine;

public class DesertProBackgroundSun : AbstractBackground {
    private const float _PARALLAX_MULTIPLIER_RUINS_BACK = 0.3f;
    private const float _PARALLAX_MULTIPLIER_RUINS_FRONT = 0.5f;

    private SunProLayer _sunLayer;

    private DesertGradientLayer _gradient;

    public DesertProBackgroundSun(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Background", BackgroundCameraNames.BACKGROUND, BackgroundContainerNames.SUN) {
        _camera.depth = 1f;
        _camera.clearFlags = CameraClearFlags.Depth;

        _container.transform.position = new Vector3(0, 0f, 500f);
    }

    protected override void _AddLayers() {
        _gradient = new DesertGradientLayer(_camera, 0xAB054C, 0xB84442);
        _AddLayer(_gradient);

        _AddLayer(new DesertGradientsLayer(_camera, "BackgroundLandscape", 0.0f, "DESERT_BACKGROUND_PRO_GRADIENTS"));

        _sunLayer = new SunProLayer(_camera, "BackgroundLandscape", 0f);
        _AddLayer(_sunLayer);
    }
}
