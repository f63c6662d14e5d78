/// <summary>
/// Plays its effect when the board's roof spawns; the effect follows the roof as the current brick.
/// </summary>
public class RoofSpawnedEffectTrigger : EffectTriggerListener
{
	public RoofSpawnedEffectTrigger(AbstractEffect effect) : base(null, effect)
	{
	}

	public override EffectTriggerListener Clone()
	{
		return new RoofSpawnedEffectTrigger(_effect);
	}

	public override void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		if (gamePlayController is AbstractRoofController)
		{
			gamePlayController.spawnBrick += _HandleBrick;
		}
	}

	public override void Inject(IInjectable injectable)
	{
		if (injectable is ISpawnedBrickInjectable)
		{
			((ISpawnedBrickInjectable)injectable).SetSpawnedBrick(_brick);
		}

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
