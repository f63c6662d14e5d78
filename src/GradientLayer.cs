/*
 * Combines a camera-following BackgroundGradient with a wide, tinted overlay sprite placed at 65%
 * of the view height in a background layer; the colours of both change together.
 */
using UnityEngine;

public class GradientLayer : BackgroundLayer {
    private const float _OVERLAY_YPOS_PERCENTAGE = 0.65f;
    private BackgroundGradient _backgroundGradient;
    private GameObject _overlay;
    private Camera _camera;

    public GradientLayer(Camera camera, Color topColour, Color bottomColour, Color overlayColour) : base("BackgroundGradient") {
        _camera = camera;
        _backgroundGradient = new BackgroundGradient(camera, _layerContainer, topColour, bottomColour);

        _overlay = Singleton<ResourceManager>.instance.InstantiateByName("OVERLAY_GRADIENT", Vector3.zero, _layerContainer);
        // Horizontal centre of the viewport, 0.65 up; z is then set to 1.
        Vector3 position = camera.ViewportToWorldPoint(new Vector3(0.5f, _OVERLAY_YPOS_PERCENTAGE));
        position.z = 1f;
        _overlay.transform.position = position;

        Vector3 origin = _camera.ViewportToWorldPoint(new Vector3(1, 1, 0));
        // origin.x is the right view edge in world space; with the view centred on x 0 and that
        // edge at 5, the overlay is 65 units wide.
        _overlay.transform.localScale = new Vector3(origin.x * 6.5f * 2.0f, 2.0f, 1.0f);

        _overlay.GetComponent<SpriteRenderer>().color = overlayColour;

        AddGameObject(_backgroundGradient.meshObject);
        AddGameObject(_overlay);
    }

    public override void Cleanup() {
        GameObject.Destroy(_overlay);
        _backgroundGradient.Cleanup();
        base.Cleanup();
    }

    public void ChangeColours(Color topColour, Color bottomColour, Color overlayColour) {
        _backgroundGradient.ChangeColours(topColour, bottomColour);
        _overlay.GetComponent<SpriteRenderer>().color = overlayColour;
    }

    /// <summary>
    /// Skips the base parallax scrolling.
    /// </summary>
    public override void Update() {
        _backgroundGradient.Update();
    }
}
