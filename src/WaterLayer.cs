/*
 * Places a water prefab with its base at the camera's lower edge. Each frame it sets the water's
 * vertical scale to the layer's zoom and leaves the horizontal scale as it is.
 */
using UnityEngine;

public class WaterLayer : BackgroundLayer {
    private GameObject _water;

    public WaterLayer(string sortingLayer, Camera camera, float parallaxMultiplier, string waterResourceName = "WATER") : base(sortingLayer, parallaxMultiplier) {
        Vector3 bottomLeft = camera.ViewportToWorldPoint(new Vector3(0, 0));
        Vector3 waterLocation = new Vector3(0, bottomLeft.y);

        _water = Singleton<ResourceManager>.instance.InstantiateByName(waterResourceName, waterLocation, _layerContainer);
        WBTools.SetLayerRecursively(_water, _layerContainer.layer);
    }

    public override void Update() {
        base.Update();
        Vector3 scale = _water.transform.localScale;
        // A zoom of 0.5 halves the water's height.
        scale.y = _zoom;
        _water.transform.localScale = scale;
    }
}
