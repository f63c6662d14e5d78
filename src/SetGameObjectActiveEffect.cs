/*
 * Applies one stored active flag to one stored object when started, then completes and finishes
 * within the same call. Clone shares the same object reference.
 */
using UnityEngine;

/// <summary>
/// Shows or hides an object; ends at once.
/// </summary>
public class SetGameObjectActiveEffect : AbstractEffect
{
	private GameObject _gameObject;
	private bool _active;

	public SetGameObjectActiveEffect(GameObject gameObject, bool active) : base()
	{
		_gameObject = gameObject;
		_active = active;
	}

	public override AbstractEffect Clone()
	{
		return new SetGameObjectActiveEffect(_gameObject, _active);
	}

	protected override void _Start()
	{
		// A missing or destroyed object is skipped, since Unity compares destroyed objects equal
		// to null. The effect still finishes, so nothing waits on it.
		if (_gameObject != null)
		{
			_gameObject.SetActive(_active);
		}
		_CompleteAndFinish();
	}
}
