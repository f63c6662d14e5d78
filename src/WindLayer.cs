/*
 * Spawns a leaf particle effect under the layer container, at the camera's left edge and height 0,
 * rotated -90 degrees around z. The layer adds no per-frame behavior.
 */
using UnityEngine;

public class WindLayer : BackgroundLayer
{
    private Camera _camera;

    public WindLayer(string sortingLayer, Camera camera, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier)
    {
        _camera = camera;

        // Only the x of the view's left edge is kept; y and z are forced to 0.
        Vector3 leafStartPoint = _camera.ViewportToWorldPoint(new Vector2(0, 0));
        leafStartPoint.y = 0;
        leafStartPoint.z = 0;
        GameObject leaves = Singleton<ResourceManager>.instance.InstantiateByName("LEAF_PARTICLES_1", leafStartPoint, _layerContainer);
        WBTools.SetLayerRecursively(leaves, _layerContainer.layer);
        leaves.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
    }
}
