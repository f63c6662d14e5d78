/// <summary>
/// Plays its effect each time the board's falling brick is nudged.
/// </summary>
public class BrickNudgedEffectTrigger : EffectTriggerListener
{
	public BrickNudgedEffectTrigger(AbstractEffect effect) : base(null, effect)
	{
	}

	public override EffectTriggerListener Clone()
	{
		return new BrickNudgedEffectTrigger(_effect);
	}

	public override void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		gamePlayController.nudgeBrick += _HandleBrick;
	}

	public override void Inject(IInjectable injectable)
	{
		if (injectable is IBrickInjectable)
		{
			((IBrickInjectable)injectable).SetBrick(_brick);
		}
	}

	private void _HandleBrick(Brick brick)
	{
		_Play(brick);
	}
}
