using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The single-player worlds side by side, each with its grid of levels. The given controllers move
/// through the levels and on to the next or previous world past a grid's edge, and confirm a
/// level of an unlocked world. highlight reports each world moved to.
/// </summary>
public class LevelDisplay : ICleanup
{
	private const float _WORLD_SPACING = 1920f;
	private const float _MOVE_TIME = 0.4f;

	public event Action<SelectModel, WorldModel, string> select;
	public event Action<SelectModel> highlight;
	public event Action worldMoveComplete;
	public event Action worldUnlockComplete;
	public event Action levelUnlockComplete;

	public bool enableInput
	{
		get { return _enableInput; }
		set
		{
			_enableInput = value;
			foreach (WorldSelectListElementComponent world in _worlds)
			{
				world.enableInput = value;
			}
		}
	}

	private GameObject _content;
	private List<WorldSelectListElementComponent> _worlds = new List<WorldSelectListElementComponent>();
	private string[] _inputs;
	private InputActionLayer _inputLayer;
	private int _worldIndex;
	private bool _enableInput = true;
	private Tweener _tween;
	private WorldSelectListElementComponent _unlockingWorld;
	private WorldSelectListElementComponent _completingWorld;

	public LevelDisplay(GameObject anchor, List<SelectModel> worlds, string[] inputs, InputActionLayer inputLayer)
	{
		_inputs = inputs;
		_inputLayer = inputLayer;

		_content = new GameObject("Worlds");
		_content.transform.SetParent(anchor.transform, false);

		for (int i = 0; i < worlds.Count; i++)
		{
			WorldSelectListElementComponent world = new WorldSelectListElementComponent((WorldModel)worlds[i], _content);
			world.skin.transform.localPosition = new Vector3(i * _WORLD_SPACING, 0f, 0f);
			world.noMove += _HandleNoMove;
			world.select += _HandleWorldSelect;
			_worlds.Add(world);
		}

		_inputLayer.action += _HandleAction;
	}

	public void Cleanup()
	{
		_inputLayer.action -= _HandleAction;
		_KillTween();
		_StopWaiting();
		foreach (WorldSelectListElementComponent world in _worlds)
		{
			world.noMove -= _HandleNoMove;
			world.select -= _HandleWorldSelect;
			world.Cleanup();
		}
		_worlds.Clear();
		UnityEngine.Object.Destroy(_content);
	}

	/// <summary>
	/// Shows the world at once, with the level at levelIndex selected if the world is open.
	/// </summary>
	public void MoveToIndex(int worldIndex, int levelIndex)
	{
		_worldIndex = Mathf.Clamp(worldIndex, 0, _worlds.Count - 1);
		_KillTween();
		_content.transform.localPosition = new Vector3(-_worldIndex * _WORLD_SPACING, 0f, 0f);
		if (_worlds[_worldIndex].selected != null)
		{
			_worlds[_worldIndex].SelectSpecificLevel(levelIndex);
		}
	}

	/// <summary>
	/// Slides to the world and raises worldMoveComplete when there.
	/// </summary>
	public void GoToWorld(WorldModel world)
	{
		_MoveToWorld(_IndexOf(world));
	}

	/// <summary>
	/// Plays the world's unlock and raises worldUnlockComplete when its levels are in place.
	/// </summary>
	public void UnlockWorld(WorldModel world)
	{
		_StopWaiting();
		_unlockingWorld = _worlds[_IndexOf(world)];
		_unlockingWorld.worldUnlockComplete += _HandleWorldUnlockComplete;
		_unlockingWorld.ShowUnlock();
	}

	/// <summary>
	/// Plays the completion of a level of the world and raises levelUnlockComplete when done; at
	/// once when the world's levels are not shown.
	/// </summary>
	public void ShowLevelComplete(WorldModel world, SelectModel level, bool playAudio)
	{
		_StopWaiting();
		WorldSelectListElementComponent worldElement = _worlds[_IndexOf(world)];
		if (worldElement.selected == null)
		{
			_OnLevelUnlockComplete();
			return;
		}
		_completingWorld = worldElement;
		_completingWorld.levelUnlockComplete += _HandleLevelUnlockComplete;
		_completingWorld.ShowLevelComplete(world.gameModes.IndexOf(level), playAudio);
	}

	/// <summary>
	/// Null while the current world's levels are not shown.
	/// </summary>
	public SelectModel GetSelectedLevel()
	{
		return _worlds[_worldIndex].selected;
	}

	public SelectModel GetSelectedWorld()
	{
		return _worlds[_worldIndex].world;
	}

	private int _IndexOf(WorldModel world)
	{
		return _worlds.FindIndex(w => w.world == world);
	}

	private void _MoveToWorld(int index)
	{
		_worldIndex = index;
		_KillTween();
		_tween = _content.transform.DOLocalMove(new Vector3(-_worldIndex * _WORLD_SPACING, 0f, 0f), _MOVE_TIME).SetEase(Ease.OutQuad).OnComplete(_HandleMoveComplete);
		if (highlight != null)
		{
			highlight(_worlds[_worldIndex].world);
		}
	}

	private void _KillTween()
	{
		if (_tween != null && _tween.IsActive())
		{
			_tween.Kill();
		}
		_tween = null;
	}

	private void _StopWaiting()
	{
		if (_unlockingWorld != null)
		{
			_unlockingWorld.worldUnlockComplete -= _HandleWorldUnlockComplete;
			_unlockingWorld = null;
		}
		if (_completingWorld != null)
		{
			_completingWorld.levelUnlockComplete -= _HandleLevelUnlockComplete;
			_completingWorld = null;
		}
	}

	private void _HandleAction(string actionId, float value)
	{
		if (!_enableInput || value <= 0f || (_tween != null && _tween.IsActive()))
		{
			return;
		}

		foreach (string controllerId in _inputs)
		{
			if (actionId == "UP" + controllerId)
			{
				_worlds[_worldIndex].Move(new Vector2(0f, -1f));
			}
			else if (actionId == "DOWN" + controllerId)
			{
				_worlds[_worldIndex].Move(new Vector2(0f, 1f));
			}
			else if (actionId == "LEFT" + controllerId)
			{
				_worlds[_worldIndex].Move(new Vector2(-1f, 0f));
			}
			else if (actionId == "RIGHT" + controllerId)
			{
				_worlds[_worldIndex].Move(new Vector2(1f, 0f));
			}
			else if (actionId == "CONTINUE" + controllerId)
			{
				_OnSelect(controllerId);
			}
		}
	}

	/// <summary>
	/// A sideways move past the edge of a world's grid goes to the neighbouring world.
	/// </summary>
	private void _HandleNoMove(Vector2 direction)
	{
		int index = _worldIndex + Math.Sign(direction.x);
		if (direction.x == 0f || index < 0 || index >= _worlds.Count)
		{
			return;
		}

		_MoveToWorld(index);
	}

	private void _HandleWorldSelect()
	{
		_OnSelect("KEYBOARD");
	}

	/// <summary>
	/// Only a level of an unlocked world can be chosen.
	/// </summary>
	private void _OnSelect(string controllerId)
	{
		WorldSelectListElementComponent world = _worlds[_worldIndex];
		if (select != null && world.world.unlocked && world.selected != null)
		{
			select(world.selected, world.world, controllerId);
		}
	}

	private void _HandleMoveComplete()
	{
		if (worldMoveComplete != null)
		{
			worldMoveComplete();
		}
	}

	private void _HandleWorldUnlockComplete()
	{
		_StopWaiting();
		if (worldUnlockComplete != null)
		{
			worldUnlockComplete();
		}
	}

	private void _HandleLevelUnlockComplete()
	{
		_StopWaiting();
		_OnLevelUnlockComplete();
	}

	private void _OnLevelUnlockComplete()
	{
		if (levelUnlockComplete != null)
		{
			levelUnlockComplete();
		}
	}
}
