/*
 * Places the desert sun prefab at local height 9 and adds it to the layer. It has no per-frame
 * behavior of its own.
 */
using UnityEngine;
using DG.Tweening;

public class SunLayer : BackgroundLayer
{
    private GameObject _sun;

    public SunLayer(Camera camera, string sortingLayer, float parallaxMultiplier) : base(sortingLayer, parallaxMultiplier)
    {
        _sun = Singleton<ResourceManager>.instance.InstantiateByName("DESERT_SUN", Vector3.zero);
        _sun.transform.localPosition = new Vector3(0, 9, 0);

        AddGameObject(_sun);
    }
}
