using UnityEngine;

/// <summary>
/// Puts a puzzle block at a position of the game world and adds it to the tower as an obstacle;
/// ends at once.
/// </summary>
public class SpawnPuzzleObstacleEffect : AbstractEffect
{
	private AbstractGameController _gameController;
	private Tower _tower;
	private GameObject _gameWorldContainer;
	private Vector3 _position;

	public SpawnPuzzleObstacleEffect(AbstractGameController gameController, Tower tower, GameObject gameWorldContainer, Vector3 position) : base()
	{
		_gameController = gameController;
		_tower = tower;
		_gameWorldContainer = gameWorldContainer;
		_position = position;
	}

	public override AbstractEffect Clone()
	{
		return new SpawnPuzzleObstacleEffect(_gameController, _tower, _gameWorldContainer, _position);
	}

	protected override void _Start()
	{
		Floor obstacle = new Floor(_gameWorldContainer);
		obstacle.init += _HandleObstacleInit;
		_gameController.RequestWorldObject(obstacle, "FLOOR_PUZZLE_BLOCK", _gameWorldContainer.transform.TransformPoint(_position), _gameWorldContainer.layer);
		_CompleteAndFinish();
	}

	private void _HandleObstacleInit(WorldObject worldObject)
	{
		worldObject.init -= _HandleObstacleInit;
		_tower.AddTowerPart((Floor)worldObject);
	}
}
