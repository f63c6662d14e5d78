using System;
using System.Collections.Generic;

/// <summary>
/// Holds a named state and raises stateChanged(state, prevState, data) on each change. A change
/// asked for while another is being raised runs right after it.
/// </summary>
public class StateMachineController
{
	public event Action<string, string, object> stateChanged;

	public string state
	{
		get { return _state; }
		set { ChangeState(value); }
	}

	private string _state;
	private Queue<KeyValuePair<string, object>> _pendingChanges = new Queue<KeyValuePair<string, object>>();
	private bool _changing;

	public void ChangeState(string stateName, object data = null)
	{
		_pendingChanges.Enqueue(new KeyValuePair<string, object>(stateName, data));
		if (_changing)
		{
			return;
		}

		_changing = true;
		try
		{
			while (_pendingChanges.Count > 0)
			{
				KeyValuePair<string, object> change = _pendingChanges.Dequeue();
				string prevState = _state;
				_state = change.Key;

				if (stateChanged != null)
				{
					stateChanged(change.Key, prevState, change.Value);
				}
			}
		}
		finally
		{
			_changing = false;
		}
	}
}
