/// <summary>
/// Swaps the board's falling brick for a mystery brick in place; ends at once.
/// </summary>
public class SpawnMysteryBrickEffect : AbstractEffect, IGamePlayControllerInjectable
{
	private AbstractGamePlayController _gamePlayController;

	public SpawnMysteryBrickEffect() : base()
	{
	}

	public void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		_gamePlayController = gamePlayController;
	}

	public override AbstractEffect Clone()
	{
		return new SpawnMysteryBrickEffect();
	}

	protected override void _Start()
	{
		if (_gamePlayController is LocalGamePlayController)
		{
			((LocalGamePlayController)_gamePlayController).SpawnSpecialBrick();
		}
		_CompleteAndFinish();
	}
}
