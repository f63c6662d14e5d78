/*
 * Spell container spawner that places every container at the current value of the given target
 * height model, with no offset or stacking, and builds the endless race container type.
 */
using UnityEngine;

public class EndlessRaceSpellContainerSpawner : SpellContainerSpawner
{
	DataModelFloat _targetHeight;
	
	public EndlessRaceSpellContainerSpawner (TowerHeightModel towerHeightModel, float offset, DataModelFloat targetHeight) : base(towerHeightModel, offset)
	{
		_targetHeight = targetHeight;
	}
	
	protected override float _GetSpawnYPos ()
	{
		return _targetHeight.value;
	}
	
	protected override LineSpellContainer _CreateSpellContainer (GameObject parent, int containerWidth)
	{
		return new EndlessRaceLineSpellContainer(parent, containerWidth);
	}
}
