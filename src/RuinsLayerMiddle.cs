/*
 * Middle ruins variant. It places left, centre and right prefabs along the camera's bottom edge,
 * with the centre piece at world x 0. It collects their sprite materials so the base class can set
 * their sorting order and blend their colours.
 */
using UnityEngine;

public class RuinsLayerMiddle : RuinsLayer
{
	public RuinsLayerMiddle(Camera camera, 
                     Color colorsBack, Color colorsFront, Color borderTop, Color borderBottom, 
                     int sortingOrder, string sortingLayer, float parallaxMultiplier)
        : base(camera, colorsBack, colorsFront, borderTop, borderBottom, sortingOrder, sortingLayer, parallaxMultiplier)
    {

	}
	
	protected override void _CreateLayers(Vector3 bottomLeft, Vector3 bottomMid, Vector3 bottomRight)
	{
        GameObject layerLeft = Singleton<ResourceManager>.instance.InstantiateByName("RUINS_LAYER_MIDDLE_LEFT", bottomLeft, _layerContainer);
		AddGameObject(layerLeft);
		
		_GetSpriteRenderers(layerLeft);
		
        // The centre piece uses bottomMid, which is x 0 at the bottom edge.
        GameObject layerMiddle = Singleton<ResourceManager>.instance.InstantiateByName("RUINS_LAYER_MIDDLE_CENTER", bottomMid, _layerContainer);
		AddGameObject(layerMiddle);
		
		_GetSpriteRenderers(layerMiddle);
		
		
        GameObject layerRight = Singleton<ResourceManager>.instance.InstantiateByName("RUINS_LAYER_MIDDLE_RIGHT", bottomRight, _layerContainer);
		AddGameObject(layerRight);
		
		_GetSpriteRenderers(layerRight);
	}
}
