/*
 * Stretches a sand storm prefab across the viewport width at the bottom edge. Each child renderer
 * gets its own material instance with a tint colour, a sorting order of 20 and a staggered
 * starting texture offset. Update scrolls every child's texture to the left, with speed increasing
 * by child index, which gives a layered parallax effect. The materials are registered with
 * MaterialUtil so that Cleanup can pass them to CleanupMaterials.
 */
using System.Collections.Generic;
using UnityEngine;

public class SandStormLayer : BackgroundLayer
{
	private const float _TIME_FACTOR = 0.035f;
	private const float _TIME_INDEX_FACTOR = 0.025f;
	
	private const int _SORTING_ORDER = 20;
	
	private List<Material> _sandMaterials;

    public SandStormLayer(string resourceName, Color color, Camera camera, string sortingLayerIn, float parallaxMultiplierIn = 1f)
        : base(sortingLayerIn, parallaxMultiplierIn)
    {
        Vector3 bottomLeft = camera.ViewportToWorldPoint(new Vector3(0, 0, 0));
        Vector3 topRight = camera.ViewportToWorldPoint(new Vector3(1, 1, 0));

        GameObject gameObject = Singleton<ResourceManager>.instance.InstantiateByName(resourceName);
        AddGameObject(gameObject);

        gameObject.transform.position = new Vector3(0, bottomLeft.y, 0);
        gameObject.transform.localScale = new Vector3(topRight.x - bottomLeft.x, 1, 1);
		
		_sandMaterials = new List<Material>();
		
		// count is a float so that i / count uses float division. For example, 4 children start at
		// offsets 0, 0.25, 0.5 and 0.75.
		float count = gameObject.transform.childCount;
		
		for (int i=0; i<count; i++)
		{
			GameObject obj = gameObject.transform.GetChild(i).gameObject;
			
			Renderer renderer = obj.GetComponent<Renderer>();
			
			// Each child is forced onto this layer's sorting layer with the fixed order.
			renderer.sortingLayerName = sortingLayer;
			renderer.sortingOrder = _SORTING_ORDER;
			
			Material material = renderer.material;
			
			MaterialUtil.AddMaterial(this, material);

			material.SetColor("_TintColor", color);
			material.mainTextureOffset = new Vector2(i / count, 0);
				
			_sandMaterials.Add(material);
		}
    }

    public override void Cleanup()
    {
		MaterialUtil.CleanupMaterials(this);
        base.Cleanup();
    }

    public override void Update()
    {
		base.Update();
		
		for (int i=0; i<_sandMaterials.Count; i++)
		{
			Material material = _sandMaterials[i];
			
			Vector2 offset = material.mainTextureOffset;
			// The speed is 0.035 + i × 0.025 UV units per second. Child 0 moves at 0.035 and child
			// 2 at 0.085.
			offset.x -= Time.deltaTime * _TIME_FACTOR + i * _TIME_INDEX_FACTOR * Time.deltaTime;
			material.mainTextureOffset = offset;
		} 
    }
}
