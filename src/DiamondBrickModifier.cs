/// <summary>
/// The diamond pack's brick: it glints (a flash of its material) as it comes to rest.
/// </summary>
public class DiamondBrickModifier : AbstractBrickModifier
{
	public DiamondBrickModifier() : base(null)
	{
	}

	public override void Apply()
	{
		_brick.ApplyModifier(new FlashBrickModifier());
		_OnComplete();
	}

	public override AbstractBrickModifier Clone()
	{
		return new DiamondBrickModifier();
	}
}
