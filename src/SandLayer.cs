/*
 * Instantiates a sand prefab, puts its origin at world x 0 on the camera's bottom edge, and
 * stretches it horizontally to the viewport's world width.
 */
using UnityEngine;

public class SandLayer : BackgroundLayer
{
    public SandLayer(string resourceId, Camera camera, string sortingLayerIn, float parallaxMultiplierIn = 1f)
        : base(sortingLayerIn, parallaxMultiplierIn)
    {
        Vector3 bottomLeft = camera.ViewportToWorldPoint(new Vector3(0, 0, 0));
        Vector3 topRight = camera.ViewportToWorldPoint(new Vector3(1, 1, 0));

        GameObject gameObject = Singleton<ResourceManager>.instance.InstantiateByName(resourceId);
        AddGameObject(gameObject);

        gameObject.transform.position = new Vector3(0, bottomLeft.y, 0);
        // Width in world units. For example, viewport edges at x -9 and 9 give an x scale of 18.
        gameObject.transform.localScale = new Vector3(topRight.x - bottomLeft.x, 1, 1);
    }
}
