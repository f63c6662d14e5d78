using UnityEngine;

/// <summary>
/// Spawns a mist over the top of the board's tower, where the next bricks land; the mist fades on
/// its own when the board's game ends. Ends at once.
/// </summary>
public class SpawnMistEffect : AbstractEffect, IGameControllerInjectable, ITowerInjectable, IGameWorldInjectable
{
	private AbstractGameController _gameController;
	private Tower _tower;
	private GameObject _gameWorldContainer;

	public SpawnMistEffect() : base()
	{
	}

	public void SetGameController(AbstractGameController gameController)
	{
		_gameController = gameController;
	}

	public void SetTower(Tower tower)
	{
		_tower = tower;
	}

	public void SetGameWorld(GameObject gameWorldContainer)
	{
		_gameWorldContainer = gameWorldContainer;
	}

	public override AbstractEffect Clone()
	{
		return new SpawnMistEffect();
	}

	protected override void _Start()
	{
		Mist mist = new Mist(_gameWorldContainer, _gameController);
		_gameController.RequestWorldObject(mist, "MIST", _gameWorldContainer.transform.TransformPoint(new Vector3(0f, _tower.height)), _gameWorldContainer.layer);
		_CompleteAndFinish();
	}
}
