/*
 * Back ruins variant. It places two cloud prefabs and the back-left and back-right ruins prefabs
 * at the camera's bottom corners. Only the ruins prefabs are passed to _GetSpriteRenderers. The
 * clouds therefore keep their prefab sorting order and colours and are not affected by
 * TweenColors.
 */
using UnityEngine;

public class RuinsLayersBack : RuinsLayer
{
	public RuinsLayersBack(Camera camera, 
                     Color colorsBack, Color colorsFront, Color borderTop, Color borderBottom, 
                     int sortingOrder, string sortingLayer, float parallaxMultiplier)
        : base(camera, colorsBack, colorsFront, borderTop, borderBottom, sortingOrder, sortingLayer, parallaxMultiplier)
    {

	}
	
	protected override void _CreateLayers(Vector3 bottomLeft, Vector3 bottomMid, Vector3 bottomRight)
	{
        // The clouds are instantiated before the ruins and are never scanned for sprite renderers.
        GameObject layerLeftCloud = Singleton<ResourceManager>.instance.InstantiateByName("RUINS_LAYER_CLOUD_BACK_LEFT", bottomLeft, _layerContainer);
		AddGameObject(layerLeftCloud);

        GameObject layerRightCloud = Singleton<ResourceManager>.instance.InstantiateByName("RUINS_LAYER_CLOUD_BACK_RIGHT", bottomRight, _layerContainer);
		AddGameObject(layerRightCloud);

        GameObject layerLeft = Singleton<ResourceManager>.instance.InstantiateByName("RUINS_LAYER_BACK_LEFT", bottomLeft, _layerContainer);
		AddGameObject(layerLeft);		
		// From here on, sprites are collected, so these ruins receive the sorting order and colour
		// blending.
		_GetSpriteRenderers(layerLeft);


        GameObject layerRight = Singleton<ResourceManager>.instance.InstantiateByName("RUINS_LAYER_BACK_RIGHT", bottomRight, _layerContainer);
		AddGameObject(layerRight);
		
		_GetSpriteRenderers(layerRight);
	}
}
