/*
 * Loads a gradient prefab by resource name into a background layer and stretches it horizontally
 * to the camera's view width.
 */
using UnityEngine;

public class DesertGradientsLayer : BackgroundLayer {
    protected GameObject _gradients;

    public DesertGradientsLayer(Camera camera, string sortingLayerIn, float parallaxMultiplierIn = 1f, string resource = "DESERT_BACKGROUND_GRADIENTS") : base(sortingLayerIn, parallaxMultiplierIn) {
        _gradients = Singleton<ResourceManager>.instance.InstantiateByName(resource);
        AddGameObject(_gradients);

        // Calculate the actual size of the background depending on the screen size
        Vector3 leftSide = camera.ViewportToWorldPoint(new Vector3(0f, 0f, 0f));
        Vector3 rightSide = camera.ViewportToWorldPoint(new Vector3(1f, 0f, 0f));
        // For example, a view spanning x from -5 to 5 gives an x scale of 10, while y and z stay
        // at 1.
        _gradients.transform.localScale = new Vector3(rightSide.x - leftSide.x, 1f, 1f);
    }
}
