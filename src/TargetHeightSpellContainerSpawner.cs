using System;

public class TargetHeightSpellContainerSpawner : SpellContainerSpawner
{
	DataModelFloat _targetHeight;

	public TargetHeightSpellContainerSpawner (TowerHeightModel towerHeightModel, float offset, DataModelFloat targetHeight) : base(towerHeightModel, offset)
	{
		_targetHeight = targetHeight;
	}

	protected override float _GetSpawnYPos ()
	{
		// One unit above the target height.
		return _targetHeight.value + 1;
	}

	protected override bool _CheckSpawnPos (float spawnY)
	{
		// do not spawn if the height of the tower is within the spawn container
		if (Math.Abs(_towerHeightModel.value - spawnY) < 0.5f)
		{
			return false;
		}

		return true;
	}
}
