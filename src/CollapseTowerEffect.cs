using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Takes the loser's tower down brick by brick from the top, each with a puff, and ends when none
/// is left; instant removes them all at once. The floor stays unless removeFloor is set; a sound
/// resource, when given, plays as the collapse starts.
/// </summary>
public class CollapseTowerEffect : AbstractEffect, ITowerInjectable, IUpdatable
{
	private const float _INTERVAL = 0.1f;
	private const string _PUFF = "BRICK_IMPACT_DUST";

	private bool _instant;
	private bool _removeFloor;
	private string _audioResource;
	private Tower _tower;
	private float _time;

	public CollapseTowerEffect(bool instant, bool removeFloor, string audioResource) : base()
	{
		_instant = instant;
		_removeFloor = removeFloor;
		_audioResource = audioResource;
	}

	public void SetTower(Tower tower)
	{
		_tower = tower;
	}

	public override AbstractEffect Clone()
	{
		return new CollapseTowerEffect(_instant, _removeFloor, _audioResource);
	}

	public void Update()
	{
		if (!_started || _finished)
		{
			return;
		}
		_time += Time.deltaTime;
		if (_time >= _INTERVAL)
		{
			_time = 0f;
			_RemoveTopPart();
		}
	}

	protected override void _Start()
	{
		if (_audioResource != null)
		{
			new AudioEffect(_audioResource).Start();
		}

		if (_tower == null)
		{
			_CompleteAndFinish();
			return;
		}

		if (_instant)
		{
			while (_RemoveTopPart())
			{
			}
		}
		else
		{
			_RemoveTopPart();
		}
	}

	private bool _RemoveTopPart()
	{
		List<TowerPart> parts = _tower.towerParts;
		for (int i = parts.Count - 1; i >= 0; i--)
		{
			TowerPart part = parts[i];
			if (_removeFloor || !(part is Floor))
			{
				if (part.hasGameObject)
				{
					part.ShowEffect(_PUFF);
				}
				_tower.RemoveTowerPart(part, true, false);
				return true;
			}
		}

		_CompleteAndFinish();
		return false;
	}
}
