/*
 * Places the back-left and back-right ruins prefabs at the camera's bottom corners. Their sprite
 * materials are collected so the base class can set their sorting order and tween their colours.
 * This runs from within the base constructor.
 */
using UnityEngine;

public class RuinsLayerProBack : RuinsLayer
{
	public RuinsLayerProBack(Camera camera, 
                     Color colorsBack, Color colorsFront, Color borderTop, Color borderBottom, 
                     int sortingOrder, string sortingLayer, float parallaxMultiplier)
        : base(camera, colorsBack, colorsFront, borderTop, borderBottom, sortingOrder, sortingLayer, parallaxMultiplier)
    {

	}
	
	protected override void _CreateLayers(Vector3 bottomLeft, Vector3 bottomMid, Vector3 bottomRight)
	{
        GameObject layerLeft = Singleton<ResourceManager>.instance.InstantiateByName("RUINS_LAYER_BACK_LEFT", bottomLeft, _layerContainer);
		AddGameObject(layerLeft);
		
		// Sprites are collected right after instantiation, so both prefabs take part in the colour
		// blending.
		_GetSpriteRenderers(layerLeft);
		
		
        GameObject layerRight = Singleton<ResourceManager>.instance.InstantiateByName("RUINS_LAYER_BACK_RIGHT", bottomRight, _layerContainer);
		AddGameObject(layerRight);
		
		_GetSpriteRenderers(layerRight);
	}
}
