/// <summary>
/// When given the gameplay controller, subscribes to its brick spawns and attaches a new
/// HologramBrickModifier to each spawned brick, so no modifier state is shared between bricks.
/// </summary>
public class HologramBrickPackBehaviour : BrickPackBehaviour, IGamePlayControllerInjectable
{
	private AbstractGamePlayController _gamePlayController;

	public HologramBrickPackBehaviour()
		: base()
	{

	}

	public void SetGamePlayController(AbstractGamePlayController gamePlayController)
	{
		this._gamePlayController = gamePlayController;
		this._gamePlayController.spawnBrick += this._HandleBrickSpawned;
	}

	private void _HandleBrickSpawned(Brick brick)
	{
		brick.ApplyModifier(new HologramBrickModifier());
	}
}
