/*
 * Spawns move-down containers just above the tower and passes the drop speed, delay and
 * maximum-height model to each container.
 */
using UnityEngine;

public class MoveDownSpellContainerSpawner : SpellContainerSpawner
{
	float _dropSpeed;
	float _initialMoveDownDelay;

	public MoveDownSpellContainerSpawner (TowerHeightModel towerHeightModel, float dropSpeed, float moveDownDelay, float offset) : base(towerHeightModel, offset, 0)
	{
		_dropSpeed = dropSpeed;
		_initialMoveDownDelay = moveDownDelay;
	}

	protected override float _GetSpawnYPos ()
	{
		float targetHeight = _towerHeightModel.value + _offset;
		// Offset 5 with tower height 12 gives 17. The floor stays at the offset, because this
		// override never advances it.
		targetHeight = Mathf.Max(_nextSpellContainerHeight, targetHeight);

		return targetHeight;
	}

	protected override LineSpellContainer _CreateSpellContainer (GameObject parent, int containerWidth)
	{
		return new MoveDownLineSpellContainer(_maxHeight, _towerHeightModel, parent, containerWidth, _dropSpeed, _initialMoveDownDelay);
	}
}
