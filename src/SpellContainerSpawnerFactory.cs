/// <summary>
/// Makes each board's spell line spawner. Lines come every offset units up the tower, or every
/// multiPlayerOffset units when several boards play, in a race too; the endless race's come at its
/// target height (checkpoints). TargetHeightSpellContainerSpawner (one line just above the target)
/// serves no mode: the endless race, the one mode whose line follows its target, has its own
/// EndlessRaceSpellContainerSpawner.
/// </summary>
public class SpellContainerSpawnerFactory
{
	protected float _offset;
	protected float _multiPlayerOffset;

	public SpellContainerSpawnerFactory(float offset, float multiPlayerOffset)
	{
		_offset = offset;
		_multiPlayerOffset = multiPlayerOffset;
	}

	/// <summary>
	/// Set for the endless race, whose lines are its checkpoints at the target height.
	/// </summary>
	public bool checkpoints { get; set; }

	public virtual SpellContainerSpawner CreateSpellContainerSpawner(TowerHeightModel towerHeightModel, int gameCount, DataModelFloat targetHeight)
	{
		if (targetHeight != null && checkpoints)
		{
			return new EndlessRaceSpellContainerSpawner(towerHeightModel, _GetOffset(gameCount), targetHeight);
		}
		return new SpellContainerSpawner(towerHeightModel, _GetOffset(gameCount));
	}

	protected float _GetOffset(int gameCount)
	{
		return gameCount > 1 ? _multiPlayerOffset : _offset;
	}
}
