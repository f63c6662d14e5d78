/// <summary>
/// Makes spawners of spell lines that sink toward the tower at dropSpeed after moveDownDelay.
/// </summary>
public class MoveDownSpellContainerSpawnerFactory : SpellContainerSpawnerFactory
{
	private float _dropSpeed;
	private float _moveDownDelay;

	public MoveDownSpellContainerSpawnerFactory(float dropSpeed, float moveDownDelay, float offset, float multiPlayerOffset) : base(offset, multiPlayerOffset)
	{
		_dropSpeed = dropSpeed;
		_moveDownDelay = moveDownDelay;
	}

	public override SpellContainerSpawner CreateSpellContainerSpawner(TowerHeightModel towerHeightModel, int gameCount, DataModelFloat targetHeight)
	{
		return new MoveDownSpellContainerSpawner(towerHeightModel, _dropSpeed, _moveDownDelay, _GetOffset(gameCount));
	}
}
