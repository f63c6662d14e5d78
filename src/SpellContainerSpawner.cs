/*
 * Creates line spell containers at rising heights in the game world and asks the game controller
 * to spawn a world object for each one. Init, SetGameController and SetGameWorld must all run
 * before spawning. Subclasses change where containers go, whether a height is allowed, and which
 * container type is built.
 */
using UnityEngine;

public class SpellContainerSpawner : IGameControllerInjectable, IGameWorldInjectable, IGameModelInjectable
{
	const int _LINE_WIDTH = 16;

	GameObject _spellContainerParent;
	protected float _nextSpellContainerHeight;
	protected TowerHeightModel _towerHeightModel;
	protected float _offset;
	protected AbstractGameController _gameController;
	GameObject _gameWorldContainer;
	protected DataModelFloat _maxHeight;
	int _spawnCount;
	/// <summary>
	/// Values of 0 or below mean no limit, and the default of -1 is unlimited.
	/// </summary>
	readonly int _maxSpawnCount;

	public SpellContainerSpawner (TowerHeightModel towerHeightModel, float offset, int maxSpawnCount = -1)
	{
		_towerHeightModel = towerHeightModel;
		_offset = offset;
		_nextSpellContainerHeight = _offset;
		_maxSpawnCount = maxSpawnCount;
	}

	public void Init (GameObject spellContainerParent)
	{
		_spellContainerParent = spellContainerParent;
	}

	public LineSpellContainer SpawnSpellContainer ()
	{
		if (_maxSpawnCount > 0 && _spawnCount >= _maxSpawnCount)
		{
			return null;
		}

		float spawnYPos = _GetSpawnYPos ();

		// A rejected height returns null without counting toward the limit.
		if (_CheckSpawnPos(spawnYPos) == false)
		{
			return null;
		}

		LineSpellContainer lineSpellContainer = _CreateSpellContainer (_spellContainerParent, _LINE_WIDTH);

		InjectionUtil.Inject (_gameController, lineSpellContainer);

		Vector3 localPosition = new Vector3 ();
		localPosition.y = spawnYPos;
		// Integer division gives -8, placing the line's start half its 16-unit width left of the
		// local origin.
		localPosition.x = -_LINE_WIDTH/2;
		// The position is in the game world container's local space and is converted to world
		// space here.
		Vector3 spawnPosition = _gameWorldContainer.transform.TransformPoint (localPosition);

		_gameController.RequestWorldObject (lineSpellContainer, "LINE_SPELL_CONTAINER",
			spawnPosition, _spellContainerParent.layer, -2);

		_spawnCount++;

		return lineSpellContainer;
	}

	public void RespawnCurrentSpellContainer (LineSpellContainer currentLineSpellContainer)
	{
		Vector3 spawnPosition = _gameWorldContainer.transform.TransformPoint (currentLineSpellContainer.localPosition);
		
		_gameController.RequestWorldObject (currentLineSpellContainer, "LINE_SPELL_CONTAINER",
			spawnPosition, _spellContainerParent.layer, -2);
	}

	public void SetGameController (AbstractGameController gameController)
	{
		_gameController = gameController;
	}

	public void SetGameWorld (GameObject gameWorldContainer)
	{
		_gameWorldContainer = gameWorldContainer;
	}

	protected virtual float _GetSpawnYPos ()
	{
		// Base stacking starts at the offset itself: with offset 4 the heights are 4, 8, 12.
		float targetHeight = _nextSpellContainerHeight;
		_nextSpellContainerHeight += _offset;

		return targetHeight;
	}

	protected virtual bool _CheckSpawnPos (float spawnY)
	{
		return true;
	}

	protected virtual LineSpellContainer _CreateSpellContainer (GameObject parent, int containerWidth)
	{
		return new LineSpellContainer(parent, containerWidth);
	}

	public void SetGameModel (GameModel gameData)
	{
		DataModelFloat targetHeight = gameData.GetDataModel<DataModelFloat> ("TARGET_HEIGHT");
		// Without a TARGET_HEIGHT model the previous max height is kept.
		if (targetHeight != null)
		{
			_maxHeight = targetHeight;
		}
	}
}
