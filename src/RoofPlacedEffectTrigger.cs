/// <summary>
/// Plays its effect when the board's roof is placed.
/// </summary>
public class RoofPlacedEffectTrigger : EffectTriggerListener
{
	public RoofPlacedEffectTrigger(AbstractEffect effect) : base(null, effect)
	{
	}

	public override EffectTriggerListener Clone()
	{
		return new RoofPlacedEffectTrigger(_effect);
	}

	public override void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		// Only roof controllers count. For any other controller the trigger never subscribes and
		// never plays.
		if (!(gamePlayController is AbstractRoofController))
		{
			return;
		}

		// Each placeBrick from a roof controller plays the effect with the placed brick.
		gamePlayController.placeBrick += _HandleBrick;
	}

	public override void Inject(IInjectable injectable)
	{
		// Effects that accept a placed brick receive _brick; other injectables get nothing from
		// this trigger.
		if (injectable is IPlacedBrickInjectable)
		{
			((IPlacedBrickInjectable)injectable).SetPlacedBrick(_brick);
		}
	}

	private void _HandleBrick(Brick brick)
	{
		_Play(brick);
	}
}
