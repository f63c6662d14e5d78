/// <summary>
/// Plays its effect for each brick the board spawns, but for the roof.
/// </summary>
public class BrickSpawnedEffectTrigger : EffectTriggerListener
{
	public BrickSpawnedEffectTrigger(AbstractEffect effect) : base(null, effect)
	{
	}

	public override EffectTriggerListener Clone()
	{
		return new BrickSpawnedEffectTrigger(_effect);
	}

	public override void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		if (gamePlayController is AbstractRoofController)
		{
			return;
		}

		gamePlayController.spawnBrick += _HandleBrick;
	}

	public override void Inject(IInjectable injectable)
	{
		if (injectable is ISpawnedBrickInjectable)
		{
			((ISpawnedBrickInjectable)injectable).SetSpawnedBrick(_brick);
		}
	}

	private void _HandleBrick(Brick brick)
	{
		_Play(brick);
	}
}
