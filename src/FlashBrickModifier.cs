/*
 * Brightens the brick's main material and fades it out: Update lowers _Flash by elapsed time over
 * 0.3 seconds, about 0.056 per frame at 60 fps, and a graphic change re-fetches the material and
 * reapplies the current value.
 */
using UnityEngine;

public class FlashBrickModifier : AbstractBrickModifier
{
	private const float _FLASH_TIME = 0.3f;
	private Material _material;
	private float _alpha;
	private bool _enabled;
	
	public FlashBrickModifier() : base(null)
	{
	}
	
	public override void Cleanup()
	{
		if (_brick != null) {
			_brick.updateGraphic -= _HandleGraphicChanged;
		}
		
		MaterialUtil.CleanupMaterials(this);
		
		base.Cleanup();
	}
	
	public override void Apply()
	{
		_UpdateMaterial();

		_alpha = 1f;
		
		_brick.updateGraphic += _HandleGraphicChanged;
	}
	
	public override void Update()
	{
		_alpha -= (Time.deltaTime / _FLASH_TIME);
		// Held at zero once the fade ends, while Update keeps setting it.
		_alpha = Mathf.Max(0f, _alpha);
		_material.SetFloat("_Flash", _alpha);
	}
	
	public override AbstractBrickModifier Clone()
	{
		return new FlashBrickModifier();
	}
	
	private void _UpdateMaterial()
	{
		_material = _brick.GetMainGraphicMaterial();
		_material.SetFloat("_Flash", _alpha);
	}
	
	private void _HandleGraphicChanged (Brick brick, string resourceId)
	{
		_UpdateMaterial();
	}
}
