/*
 * Front ruins variant. It places a left and a right prefab at the camera's bottom corners and
 * registers their sprite materials for colour blending and sorting order. It runs while the base
 * constructor is executing, before colours are applied.
 */
using UnityEngine;

public class RuinsLayerFront : RuinsLayer
{
	public RuinsLayerFront(Camera camera, 
                     Color colorsBack, Color colorsFront, Color borderTop, Color borderBottom, 
                     int sortingOrder, string sortingLayer, float parallaxMultiplier)
        : base(camera, colorsBack, colorsFront, borderTop, borderBottom, sortingOrder, sortingLayer, parallaxMultiplier)
    {

	}
	
	protected override void _CreateLayers(Vector3 bottomLeft, Vector3 bottomMid, Vector3 bottomRight)
	{
        GameObject layerLeft = Singleton<ResourceManager>.instance.InstantiateByName("RUINS_LAYER_FRONT_LEFT", bottomLeft, _layerContainer);
		AddGameObject(layerLeft);
		
		// Each prefab's sprites are collected right after it is created, so both sides are tinted
		// by TweenColors.
		_GetSpriteRenderers(layerLeft);
		
		
        GameObject layerRight = Singleton<ResourceManager>.instance.InstantiateByName("RUINS_LAYER_FRONT_RIGHT",bottomRight, _layerContainer);
		AddGameObject(layerRight);
		
		_GetSpriteRenderers(layerRight);
	}
}
