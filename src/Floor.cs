/*
 * Gives a floor its top and width from its colliders. The top is the highest collider top edge,
 * recomputed on init and on every Update and cached for _GetTop. The width is the span from the
 * leftmost collider edge to the rightmost one, computed on each call.
 */
using UnityEngine;

public class Floor : TowerPart
{
	private float _cachedTop = float.MinValue;  

	public Floor(GameObject startParent = null) : base(startParent) { }
	
	protected override void _Init()
	{
		base._Init();
		
		_UpdateTop();
	}
	
	public override void Update()
	{
		base.Update();
		
		_UpdateTop();
	}

	private void _UpdateTop()
	{
		// Null colliders are skipped here, and with no usable collider the loop changes nothing,
		// so the cached top stays at int.MinValue.
		float maxTop = int.MinValue;

		foreach (Collider2D collider in colliders)
		{
			if (collider != null)
			{
				float boundsMaxY = collider.bounds.max.y;
				if (boundsMaxY > maxTop)
				{
					maxTop = boundsMaxY;
				}
			}
		}
		
		_cachedTop = maxTop;
	}
	
	protected override float _GetTop()
	{
		return _cachedTop;
	}

	protected override float _GetWidth()
	{
		float minLeft = float.MaxValue;
		float maxRight = float.MinValue;
		
		foreach (Collider2D collider in colliders)
		{
			float colliderLeft = collider.bounds.min.x;
			float colliderRight = collider.bounds.max.x;
			
			if (colliderLeft < minLeft)
			{
				minLeft = colliderLeft;
			}

			if (colliderRight > maxRight)
			{
				maxRight = colliderRight;
			}
		}
		
		float width = maxRight - minLeft;
		
		return width;
	}
}
