/*
 * Creates a wind object at x -41 under the layer. SetWindDirection turns it about the y axis to
 * pick its direction.
 */
using UnityEngine;

class WindZoneLayer : BackgroundLayer
{
    private GameObject _wind;

    public WindZoneLayer(string sortingLayer, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier)
    {
        _wind = Singleton<ResourceManager>.instance.InstantiateByName("WIND", new Vector3(-41, 0, 0), _layerContainer);
        _wind.transform.rotation = Quaternion.Euler(0, 90, 0);
        AddGameObject(_wind);
    }

    public void SetWindDirection(int direction)
    {
        // -1 gives 270 degrees. Any other value, including 0, gives the default 90 degrees.
        if(direction == -1)
        {
            _wind.transform.rotation = Quaternion.Euler(0, 270, 0);
        }
        else
        {
            _wind.transform.rotation = Quaternion.Euler(0, 90, 0);
        }
    }
}
