/// <summary>
/// Plays its effect for each brick the board loses.
/// </summary>
public class BrickLostEffectTrigger : EffectTriggerListener
{
	public BrickLostEffectTrigger(AbstractEffect effect) : base(null, effect)
	{
	}

	public override EffectTriggerListener Clone()
	{
		return new BrickLostEffectTrigger(_effect);
	}

	/// <summary>
	/// Subscribes to the controller's loseBrick event, so each lost brick reaches _Play with that
	/// brick.
	/// </summary>
	public override void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		gamePlayController.loseBrick += _HandleBrick;
	}

	/// <summary>
	/// Only effects implementing IBrickInjectable receive the brick; any other effect is left
	/// untouched.
	/// </summary>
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
