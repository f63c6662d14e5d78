/*
 * Laser effect background on the Background layer at depth 4, with its container at z 200; it
 * forwards AnimateIn, AnimateOut, AnimateZap and the gameplay rule to _laserLayer.
 */
using UnityEngine;

public class DesertLaserBackground : AbstractBackground, IGamePlayRuleInjectable {
    /// <summary>
    /// Only a subclass's _AddLayers assigns this; this class adds no layers, so the forwarding
    /// methods depend on such a subclass.
    /// </summary>
    protected PuzzleLaserLayer _laserLayer;

    public DesertLaserBackground(ZoomableCamera zoomableCamera) : base(zoomableCamera, "Background", BackgroundCameraNames.DESERT_LASER, BackgroundContainerNames.DESERT_LASER) {
        _camera.depth = 4f;
        _camera.clearFlags = CameraClearFlags.Depth;

        _container.transform.position = new Vector3(0, 0f, 200f);
    }

    public void AnimateIn(bool instant = false) {
        _laserLayer.AnimateIn(instant);
    }

    public void AnimateOut(bool instant = false) {
        _laserLayer.AnimateOut(instant);
    }

    public void AnimateZap() {
        _laserLayer.AnimateZap();
    }

    public void SetGamePlayRule(AbstractGamePlayRule gamePlayRule) {
        _laserLayer.SetGamePlayRule(gamePlayRule);
    }
}
