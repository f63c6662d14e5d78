/*
 * Casts scripted spells when their conditions become true. It checks only on the update after a
 * brick spawns, and only while active. Each condition that fires moves to a used list. With reuse
 * enabled, reusable used conditions whose reuse test passes return to the pending list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptedCurseSpawner : AbstractCurseSpawner, IGamePlayControllerInjectable
{
	List<AbstractCurseSpawnStruct> _curseSpawnStructs;
	List<AbstractCurseSpawnStruct> _usedCurseSpawnStructs;
	GameModel _gameModel;
	AbstractGamePlayController _gamePlayController;
	bool _checkSpells;
	bool _reUseCurses;

	public ScriptedCurseSpawner (GameModel gameModel, AbstractCurseSpawnStruct[] curseSpawnStructs, bool reUseCurses)
	{
		_curseSpawnStructs = new List<AbstractCurseSpawnStruct>(curseSpawnStructs);
		_usedCurseSpawnStructs = new List<AbstractCurseSpawnStruct>();
		_gameModel = gameModel;
		_reUseCurses = reUseCurses;
	}
		
	public override void Cleanup ()
	{
		if(_gamePlayController != null)
		{
			_gamePlayController.spawnBrick -= _HandlespawnBrick;
		}
	}
		
	public override void Update ()
	{
		// Reuse runs first, so a condition returned here can fire again in this same update.
		if(_reUseCurses)
		{
			List<AbstractCurseSpawnStruct> curseSpawnStructPointsReused = new List<AbstractCurseSpawnStruct> ();

			foreach (AbstractCurseSpawnStruct curseSpawnStruct in _usedCurseSpawnStructs)
			{
				if (curseSpawnStruct.reusable && curseSpawnStruct.EvaluateReUse (_gameModel))
				{
					curseSpawnStructPointsReused.Add (curseSpawnStruct);
				}
			}

			foreach (AbstractCurseSpawnStruct curseSpawnStruct in curseSpawnStructPointsReused)
			{
				_usedCurseSpawnStructs.Remove (curseSpawnStruct);
				_curseSpawnStructs.Add (curseSpawnStruct);
			}
		}

		// While inactive the flag stays set, so the pending check runs on the first active update.
		if(_checkSpells && active)
		{
			// Matches are collected and moved after the loop, because changing a list inside its
			// own foreach throws.
			List<AbstractCurseSpawnStruct> curseSpawnStructPointsToRemove = new List<AbstractCurseSpawnStruct> ();

			foreach(AbstractCurseSpawnStruct curseSpawnStruct in _curseSpawnStructs)
			{
				if (curseSpawnStruct.Evaluate (_gameModel))
				{
					curseSpawnStructPointsToRemove.Add (curseSpawnStruct);
					_OnCastSpell(curseSpawnStruct.spellName);
				}
			}

			foreach(AbstractCurseSpawnStruct curseSpawnStruct in curseSpawnStructPointsToRemove)
			{
				_curseSpawnStructs.Remove (curseSpawnStruct);
				_usedCurseSpawnStructs.Add (curseSpawnStruct);
			}

			_checkSpells = false;
		}
	}

	public void SetGamePlayController (AbstractGamePlayController gamePlayController)
	{
		_gamePlayController = gamePlayController;
		// Each brick spawn only sets a flag; evaluation waits for Update.
		_gamePlayController.spawnBrick += _HandlespawnBrick;
	}

	void _HandlespawnBrick (Brick obj)
	{
		_checkSpells = true;
	}
}
