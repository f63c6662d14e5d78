using UnityEngine;

/// <summary>
/// Lays a minibase on top of the board's tower: a left and a right tower piece of one of the two
/// sets, side by side, added to the tower as they come in; ends at once.
/// </summary>
public class SpawnMinibaseEffect : AbstractEffect, IGameControllerInjectable, ITowerInjectable, IGameWorldInjectable
{
	private AbstractGameController _gameController;
	private Tower _tower;
	private GameObject _gameWorldContainer;

	public SpawnMinibaseEffect() : base()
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
		return new SpawnMinibaseEffect();
	}

	protected override void _Start()
	{
		// A piece's origin is its top, as a floor's: one unit above the tower it rests on it.
		string set = "_0" + Random.Range(1, 3);
		_SpawnPiece("TOWER_PIECE_LEFT" + set, new Vector3(-1f, _tower.height + 1f));
		_SpawnPiece("TOWER_PIECE_RIGHT" + set, new Vector3(1f, _tower.height + 1f));
		_CompleteAndFinish();
	}

	private void _SpawnPiece(string resourceName, Vector3 position)
	{
		TowerPiece towerPiece = new TowerPiece("BRICK_SPAWN_POOF", _gameWorldContainer);
		towerPiece.init += _HandlePieceInit;
		_gameController.RequestWorldObject(towerPiece, resourceName, _gameWorldContainer.transform.TransformPoint(position), _gameWorldContainer.layer);
	}

	private void _HandlePieceInit(WorldObject worldObject)
	{
		worldObject.init -= _HandlePieceInit;
		_tower.AddTowerPart((TowerPiece)worldObject);
	}
}
