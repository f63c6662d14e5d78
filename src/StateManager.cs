using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The app's state machine: one controller per screen state. A change disables the old
/// controller, enables the new one with the data and raises stateChanged(state, prevState, data);
/// a change asked for from inside Enable runs once that Enable returns. Each screen state drives
/// its own frames once its scene is loaded (AbstractBricksStateController).
/// </summary>
public class StateManager : Singleton<StateManager>
{
	public event Action<string, string, object> stateChanged;

	private Dictionary<string, AbstractStateController> _stateControllers = new Dictionary<string, AbstractStateController>();
	private Queue<KeyValuePair<string, object>> _pendingChanges = new Queue<KeyValuePair<string, object>>();
	private AbstractStateController _currentStateController;
	private string _currentState;
	private bool _changing;

	/// <summary>
	/// Adding a state again replaces its controller.
	/// </summary>
	public void AddStateController(string stateName, AbstractStateController stateController)
	{
		_stateControllers[stateName] = stateController;
	}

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
				_ChangeState(change.Key, change.Value);
			}
		}
		finally
		{
			_changing = false;
		}
	}

	private void _ChangeState(string stateName, object data)
	{
		AbstractStateController nextStateController = _stateControllers[stateName];
		string prevState = _currentState;

		Debug.Log("StateManager: " + (prevState ?? "-") + " -> " + stateName);

		if (_currentStateController != null)
		{
			_currentStateController.Disable(stateName);
		}

		_currentState = stateName;
		_currentStateController = nextStateController;
		_currentStateController.Enable(prevState, data);

		if (stateChanged != null)
		{
			stateChanged(stateName, prevState, data);
		}
	}
}
