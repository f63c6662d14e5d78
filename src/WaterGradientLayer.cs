/*
 * Builds a gradient water strip whose bottom sits at the camera's lower edge. A horizon object is
 * placed right on top of that strip. Both are added to the layer, and Cleanup releases the water
 * before the base cleanup.
 */
using UnityEngine;

class WaterGradientLayer : BackgroundLayer {
    private const float _WATER_HEIGHT = 6;

    private BackgroundWater _water;

    public WaterGradientLayer(string sortingLayer, Camera camera, float parallaxMultiplier, Color bottomColour, Color topColour) : base(sortingLayer, parallaxMultiplier) {
        // Only the y of the camera's bottom-left corner is used; x stays at 0.
        Vector3 bottomLeft = camera.ViewportToWorldPoint(new Vector3(0, 0));
        Vector3 waterLocation = new Vector3(0, bottomLeft.y);

        _water = new BackgroundWater(camera, _WATER_HEIGHT, bottomColour, topColour);
        GameObject waterContainer = _water.container;
        waterContainer.transform.localPosition = waterLocation;

        AddGameObject(waterContainer);

        // The horizon goes on the water's top edge. A bottom edge at y -5 puts it at y 1.
        waterLocation.y += _WATER_HEIGHT;

        GameObject horizon = Singleton<ResourceManager>.instance.InstantiateByName("PRO_HORIZON", waterLocation);
        AddGameObject(horizon);
    }

    public override void Cleanup() {
        if(_water != null) {
            _water.Cleanup();
        }

        base.Cleanup();
    }
}
