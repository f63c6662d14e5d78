/*
 * Jitters a brick's graphic each frame by a random x and y offset of up to 0.1 divided by the
 * brick's scale, only while the brick isn't solid. Cleanup puts the graphic back at its centre.
 */
using UnityEngine;

public class ShakeModifier : AbstractBrickModifier
{
	public ShakeModifier() : base(null) {}
	
	public override void Cleanup()
	{
		if (_brick != null)
		{
			_brick.graphicLocalPosition = Vector3.zero;
		}
	}
	
	public override void Update()
	{
		if (!_brick.solid)
		{
			float amount = (0.1f / _brick.scale);
			_brick.graphicLocalPosition = new Vector3(
				Random.Range(-amount, amount),
				Random.Range(-amount, amount)
			);
		}
	}
	
	public override void Apply()
	{
		_OnComplete();
	}

	public override AbstractBrickModifier Clone()
	{
		return new ShakeModifier();
	}
}
