using UnityEngine;

/// <summary>
/// Gravel falls off a petrified brick when it is placed; AddGravelParticle drops it from any brick.
/// Ends at once.
/// </summary>
public class GravelEffect : AbstractEffect, IPlacedBrickInjectable
{
	private Brick _brick;

	public GravelEffect() : base()
	{
	}

	public static void AddGravelParticle(Brick brick)
	{
		if (brick == null || !brick.hasGameObject)
		{
			return;
		}
		GameObject gravel = Singleton<ResourceManager>.instance.InstantiateByName("GRAVEL", brick.globalPosition);
		gravel.layer = brick.layer;
	}

	public void SetPlacedBrick(Brick brick)
	{
		_brick = brick;
	}

	public override AbstractEffect Clone()
	{
		return new GravelEffect();
	}

	protected override void _Start()
	{
		if (_brick != null && _brick.HasModifier<PetrifyBrickModifier>())
		{
			AddGravelParticle(_brick);
		}
		_CompleteAndFinish();
	}
}
