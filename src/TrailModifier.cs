/*
 * Leaves a fading trail behind a brick. Every 0.025 s Update clones the brick's graphic at its
 * current position, rotation and scale, draws it with a copied material, and hands it to a
 * TrailEffect that is cleaned up when it completes. If the brick already reports a TrailModifier
 * at Apply, this one is flagged as repeated and removes itself on its next Update. The modifier
 * also removes itself when the brick turns physical, and takes a fresh material copy whenever the
 * brick's graphic changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrailModifier : AbstractBrickModifier, INetworkBrickModifier, IBrickGraphicModifier
{
	private const float _TRAIL_INTERVAL = 0.025f;
	private float _time;
	private int _sortingOrder;
	private List<TrailEffect> _trailEffects = new List<TrailEffect>();
	private Material _sourceMaterial;
	private bool _repeated;
	
	public TrailModifier() : base(null) {}
	
	public override void Cleanup()
	{
		foreach (TrailEffect trailEffect in _trailEffects)
		{
			trailEffect.complete -= _HandleTrailComplete;
			_brick.updateGraphic -= _HandleUpdateGraphic;
			trailEffect.Cleanup();
		}
		
		MaterialUtil.CleanupMaterials(this);
		_trailEffects.Clear();
	}

	public override void Apply()
	{
		if (_brick != null && !_brick.HasModifier<TrailModifier>())
		{
			_brick.makePhysical += _HandleMakePhysical;
			_brick.updateGraphic += _HandleUpdateGraphic;
			
			_time = Time.time;
			// Clones start one sorting order below the brick and go one lower each time. A brick
			// at 10 gives clones 9, 8, 7, all drawn behind it.
			_sortingOrder = _brick.graphic.GetComponent<SpriteRenderer>().sortingOrder - 1;
			
			_sourceMaterial = (Material)Object.Instantiate(_brick.GetMainGraphicMaterial());
			MaterialUtil.AddMaterial(this, _sourceMaterial);
		}
		else
		{
			_repeated = true;
		}
		
		_OnComplete();
	}
	
	public override void Update()
	{
		if (_repeated)
		{
			_brick.RemoveModifier(this);
		}
		else if (Time.time > _time + _TRAIL_INTERVAL)
		{
			_time = Time.time;
			GameObject graphicClone = (GameObject)Object.Instantiate(_brick.graphic,
				_brick.globalPosition, _brick.rotation);
			graphicClone.transform.localScale = _brick.localScale;

			SpriteRenderer spriteRenderer = graphicClone.GetComponent<SpriteRenderer>();
			spriteRenderer.material = _sourceMaterial;
			spriteRenderer.sortingOrder = _sortingOrder;

			// Child renderers get the same order so each clone draws as one layer.
			SpriteRenderer[] childRenderers = graphicClone.GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer renderer in childRenderers)
			{
				renderer.sortingOrder = _sortingOrder;
			}

			_sortingOrder--;

			TrailEffect trailEffect = new TrailEffect(graphicClone, 0.3746f, 0.25f, false);
			_trailEffects.Add(trailEffect);
			trailEffect.complete += _HandleTrailComplete;
		}
	}
	
	public override AbstractBrickModifier Clone()
	{
		return new TrailModifier();
	}
	
	private void _HandleTrailComplete(AbstractEffect trailEffect)
	{
		trailEffect.complete -= _HandleTrailComplete;
		trailEffect.Cleanup();
		// Removing the finished effect keeps Cleanup from touching it a second time.
		_trailEffects.Remove(trailEffect as TrailEffect);
	}
	
	private void _HandleUpdateGraphic(Brick brick, string resourceId)
	{
		_sourceMaterial = (Material)Object.Instantiate(_brick.GetMainGraphicMaterial());
		MaterialUtil.AddMaterial(this, _sourceMaterial);
	}

	private void _HandleMakePhysical(Brick obj)
	{
		_brick.RemoveModifier(this);
	}
}
