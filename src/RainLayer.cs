/*
 * Places a rain prefab at a fixed world position, tilted 30 degrees, with every child set to the
 * container's layer. SetWindDirection mirrors the rain. A direction of -1 rotates it 180 degrees
 * about Y and moves it to x 18. Any other value restores the default tilt at x -18.
 */
using UnityEngine;

public class RainLayer : BackgroundLayer
{
	private string _resource;
	private GameObject _rain;

    public RainLayer(string resource, string sortingLayer, float parallaxMultiplier)
        : base(sortingLayer, parallaxMultiplier)
    {
		_resource = resource;

        Vector3 position = new Vector3(-18, 30, 0);
        
        _rain = Singleton<ResourceManager>.instance.InstantiateByName(_resource, position, _layerContainer);
        // Every child takes the container's layer, not only the root.
        WBTools.SetLayerRecursively(_rain, _layerContainer.layer);

        _rain.transform.rotation = Quaternion.Euler(0, 0, 30);

		AddGameObject(_rain);
	}

    public void SetWindDirection(int direction)
    {
        if (direction == -1)
        {
            _rain.transform.rotation = Quaternion.Euler(0, 180, 30);
            _rain.transform.position = new Vector3(18, 30, 0);

        }
        else
        {
            _rain.transform.rotation = Quaternion.Euler(0, 0, 30);
            _rain.transform.position = new Vector3(-18, 30, 0);
        }
    }
}
