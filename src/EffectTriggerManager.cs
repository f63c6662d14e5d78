using System.Collections.Generic;

/// <summary>
/// Holds one effect trigger per event id; a board that listens to an id gets its own copy of the
/// trigger, which plays the trigger's effect on that board.
/// </summary>
public class EffectTriggerManager : Singleton<EffectTriggerManager>
{
	private Dictionary<string, EffectTriggerListener> _triggers = new Dictionary<string, EffectTriggerListener>();

	public void RegisterEffectTrigger(string id, EffectTriggerListener trigger)
	{
		_triggers[id] = trigger;
	}

	/// <summary>
	/// An id with no registered trigger adds nothing.
	/// </summary>
	public void AddTriggerListener(string id, AbstractGameController gameController)
	{
		if (_triggers.ContainsKey(id))
		{
			EffectTriggerListener listener = _triggers[id].Clone();
			listener.SetGameController(gameController);
			gameController.Inject(listener);
		}
	}
}
