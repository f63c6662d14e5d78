/// <summary>
/// Plays its effect for each brick the board places, but for the roof.
/// </summary>
public class BrickPlacedEffectTrigger : EffectTriggerListener
{
	public BrickPlacedEffectTrigger(AbstractEffect effect) : base(null, effect)
	{
	}

	public override EffectTriggerListener Clone()
	{
		return new BrickPlacedEffectTrigger(_effect);
	}

	public override void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		if (gamePlayController is AbstractRoofController)
		{
			return;
		}

		gamePlayController.placeBrick += _HandleBrick;
	}

	public override void Inject(IInjectable injectable)
	{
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
