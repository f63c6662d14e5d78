/// <summary>
/// Plays its effect each time the board's falling brick rotates.
/// </summary>
public class BrickRotatedEffectTrigger : EffectTriggerListener
{
	public BrickRotatedEffectTrigger(AbstractEffect effect) : base(null, effect)
	{
	}

	public override EffectTriggerListener Clone()
	{
		return new BrickRotatedEffectTrigger(_effect);
	}

	public override void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		// The rotateBrick event also passes an amount, which _HandleBrick ignores; only the brick
		// reaches _Play.
		gamePlayController.rotateBrick += _HandleBrick;
	}

	public override void Inject(IInjectable injectable)
	{
		// Only IRotatedBrickInjectable effects get the rotated brick; any other effect receives
		// nothing from this trigger.
		if (injectable is IRotatedBrickInjectable)
		{
			((IRotatedBrickInjectable)injectable).SetRotatedBrick(_brick);
		}
	}

	private void _HandleBrick(Brick brick, float amount)
	{
		_Play(brick);
	}
}
