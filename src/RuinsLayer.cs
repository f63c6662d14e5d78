/*
 * Base class for ruins silhouette layers. A subclass's _CreateLayers instantiates prefabs at the
 * camera's bottom-left, world x 0 and bottom-right. _GetSpriteRenderers then collects a material
 * instance from every sprite renderer beneath them. Four colours are blended on each material
 * between the current and target values by _progress. TweenColors drives _progress from 0 to 1
 * with DOTween. On completion, the targets become the new current colours.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RuinsLayer : BackgroundLayer
{
	private Color _currentColorFront;
	private Color _currentColorBack;
    private Color _currentColorBorderTop;
    private Color _currentColorBorderBottom;
	
	private Color _targetColorFront;
	private Color _targetColorBack;
    private Color _targetColorBorderTop;
    private Color _targetColorBorderBottom;
	
	protected List<Material> _materials;
	
	private int _sortingOrder;
	private float _progress;

	public RuinsLayer(Camera camera, 
                     Color colorsBack, Color colorsFront, Color borderTop, Color borderBottom, 
                     int sortingOrder, string sortingLayer, float parallaxMultiplier)
        : base(sortingLayer, parallaxMultiplier)
    {
		_materials = new List<Material>();

        // _CreateLayers runs inside this constructor, before any subclass constructor body, so
        // overrides cannot rely on subclass state.
        Vector3 bottomLeft = camera.ViewportToWorldPoint(Vector3.zero);
        // The centre point uses world x 0 at the bottom edge, not the viewport's horizontal
        // centre.
        Vector3 bottomMid = new Vector3(0, bottomLeft.y, 0);
		Vector3 bottomRight = camera.ViewportToWorldPoint(new Vector3(1,0,0));

		//fix Z position
        bottomMid.z = 0;
		bottomLeft.z = 0;
		bottomRight.z = 0;
		
		// This is set before _CreateLayers because _GetSpriteRenderers applies it to each
		// collected sprite renderer.
		_sortingOrder = sortingOrder;

        _CreateLayers(bottomLeft, bottomMid, bottomRight);

        _currentColorFront = colorsFront;
        _currentColorBack = colorsBack;
        _currentColorBorderTop = borderTop;
        _currentColorBorderBottom = borderBottom;

        // _progress is still 0 here, so each Lerp returns exactly the current colours.
        _UpdateLayerColors();
    }

	public override void Cleanup()
	{
		foreach (Material material in _materials)
		{
			// Only the material instances collected by _GetSpriteRenderers are destroyed here.
			Object.Destroy(material);
		}
	}

    public void TweenColors(Color colorsBack, Color colorsFront, Color borderTop, Color borderBottom, float time)
    {
        _targetColorFront = colorsFront;
        _targetColorBack = colorsBack;
        _targetColorBorderTop = borderTop;
        _targetColorBorderBottom = borderBottom;

		// Only exactly 0 takes the immediate path; any other value starts a tween.
		if (time == 0)
		{
			// Zero time jumps to the target colours, which then become the current colours.
			_progress = 1;
			_UpdateLayerColors();
			_HandleTweenColorsComplete();
		}
		else
		{
			// Blending restarts from the stored current colours, which change only when a tween
			// completes.
			_progress = 0;

			// DOTween animates _progress to 1 over the given time and reapplies the colours on
			// every update. OnComplete copies the targets into the current colours.
			DoTweenUtil.AddTween(this, DOTween.To(delegate() { return _progress; }, 
				delegate(float v) { _progress = v; }, 1, time).OnUpdate(_UpdateLayerColors).OnComplete(_HandleTweenColorsComplete));
			
			// The starting state (progress 0) is applied at once rather than waiting for the first
			// tween update.
			_UpdateLayerColors();
		}
    }

	// Template method for creating the layers
	protected virtual void _CreateLayers(Vector3 bottomLeft, Vector3 bottomMid, Vector3 bottomRight)
	{
		
	}

    protected void _UpdateLayerColors()
    {
        foreach (Material material in _materials)
        {
            material.SetColor("_Color", Color.Lerp(_currentColorBack, _targetColorBack, _progress));
            material.SetColor("_SubColor", Color.Lerp(_currentColorFront, _targetColorFront, _progress));
            material.SetColor("_OutlineColorTop", Color.Lerp(_currentColorBorderTop, _targetColorBorderTop, _progress));
            material.SetColor("_OutlineColorBottom", Color.Lerp(_currentColorBorderBottom, _targetColorBorderBottom, _progress));
        }
    }
	
    private void _HandleTweenColorsComplete()
    {
		_currentColorBack = _targetColorBack;
		_currentColorFront = _targetColorFront;
        _currentColorBorderTop = _targetColorBorderTop;
        _currentColorBorderBottom = _targetColorBorderBottom;
    }

	protected void _GetSpriteRenderers(GameObject gameObject)
	{
		// Only objects with a SpriteRenderer contribute a material and receive the sorting order.
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		
		if (spriteRenderer != null)
		{
			spriteRenderer.sortingOrder = _sortingOrder;
			Material material = gameObject.GetComponent<Renderer>().material;

			_materials.Add(material);
		}

		// The walk recurses depth-first, so sprites nested at any depth are collected.
		for (int i=0; i<gameObject.transform.childCount; i++)
		{
			_GetSpriteRenderers(gameObject.transform.GetChild(i).gameObject);
		}
	}
}
