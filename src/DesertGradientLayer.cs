/*
 * Wraps a DesertBackgroundGradient in a background layer on the BackgroundGradient sorting layer,
 * forwarding Update, Cleanup and colour tweens to it.
 */
using UnityEngine;

public class DesertGradientLayer : BackgroundLayer {
    private DesertBackgroundGradient _backgroundGradient;
    public float progress;

    public DesertGradientLayer(Camera camera, uint bottomColor = 0xF4E6B1, uint topColor = 0xFCDB90) : base("BackgroundGradient") {
        _backgroundGradient = new DesertBackgroundGradient(camera, _layerContainer, bottomColor, topColor);
        AddGameObject(_backgroundGradient.meshObject);
    }

    public override void Cleanup() {
        _backgroundGradient.Cleanup();
        base.Cleanup();
    }

    /// <summary>
    /// Base Update is not called, so this layer does no parallax scrolling; the gradient follows
    /// the camera itself.
    /// </summary>
    public override void Update() {
        _backgroundGradient.Update();
    }

    public void TweenColors(Color colorBottom, Color colorTop, float time) { 
        _backgroundGradient.TweenColors(colorBottom, colorTop, time);
    }
}
