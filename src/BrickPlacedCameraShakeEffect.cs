using UnityEngine;

/// <summary>
/// Camera shake for a placed brick: the strength grows with the brick's scale, so a large brick
/// shakes harder.
/// </summary>
public class BrickPlacedCameraShakeEffect : CameraShakeEffect, IPlacedBrickInjectable
{
	public BrickPlacedCameraShakeEffect(Vector2 strength, float duration) : base(strength, duration)
	{
	}

	public void SetPlacedBrick(Brick brick)
	{
		if (brick != null)
		{
			_strength *= brick.scale;
		}
	}

	public override AbstractEffect Clone()
	{
		return new BrickPlacedCameraShakeEffect(_strength, _duration);
	}
}
