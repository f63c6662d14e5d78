using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sums the TriggerHandlers of one rotated collider set, so a brick can tell whether its shape at
/// that rotation would overlap anything.
/// </summary>
public class CombinedTrigger : MonoBehaviour
{
	private TriggerHandler[] _triggerHandlers;

	/// <summary>
	/// Colliders the triggers ignore, such as the brick's own.
	/// </summary>
	public List<Collider2D> excludedColliders
	{
		set
		{
			foreach (TriggerHandler triggerHandler in _GetTriggerHandlers())
			{
				triggerHandler.excludedColliders = value;
			}
		}
	}

	public bool colliding
	{
		get
		{
			foreach (TriggerHandler triggerHandler in _GetTriggerHandlers())
			{
				if (triggerHandler.numCollisions > 0)
				{
					return true;
				}
			}
			return false;
		}
	}

	public void ResetTriggers()
	{
		foreach (TriggerHandler triggerHandler in _GetTriggerHandlers())
		{
			triggerHandler.Reset();
		}
	}

	private TriggerHandler[] _GetTriggerHandlers()
	{
		if (_triggerHandlers == null)
		{
			_triggerHandlers = GetComponentsInChildren<TriggerHandler>();
		}
		return _triggerHandlers;
	}
}
