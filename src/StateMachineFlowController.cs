using System.Collections.Generic;

/// <summary>
/// Runs a state machine whose states have controllers: on a change the old state's controller is
/// disabled and the new one enabled, and Update drives the active one.
/// </summary>
public abstract class StateMachineFlowController : ICleanup
{
	public StateMachineController stateMachine { get; private set; }

	protected Dictionary<string, AbstractStateController> _stateControllers = new Dictionary<string, AbstractStateController>();
	protected AbstractStateController _currentStateController;

	public StateMachineFlowController()
	{
		stateMachine = new StateMachineController();
		stateMachine.stateChanged += _HandleStateChanged;
	}

	/// <summary>
	/// Adding a state again replaces its controller.
	/// </summary>
	public void AddStateController(string stateName, AbstractStateController stateController)
	{
		_stateControllers[stateName] = stateController;
		stateController.SetStateFlowController(this);
	}

	/// <summary>
	/// One controller for several states; it stays enabled while the state moves among them.
	/// </summary>
	public void AddStateController(string[] stateNames, AbstractStateController stateController)
	{
		foreach (string stateName in stateNames)
		{
			AddStateController(stateName, stateController);
		}
	}

	public void Update()
	{
		_UpdateController();

		if (_currentStateController != null)
		{
			_currentStateController.UpdateController();
		}
	}

	public void Cleanup()
	{
		_Cleanup();
	}

	protected virtual void _UpdateController()
	{
	}

	protected virtual void _Cleanup()
	{
		stateMachine.stateChanged -= _HandleStateChanged;

		List<AbstractStateController> cleaned = new List<AbstractStateController>();
		foreach (AbstractStateController stateController in _stateControllers.Values)
		{
			if (!cleaned.Contains(stateController))
			{
				cleaned.Add(stateController);
				stateController.Cleanup();
			}
		}
	}

	private void _HandleStateChanged(string stateName, string prevStateName, object data)
	{
		AbstractStateController nextStateController;
		_stateControllers.TryGetValue(stateName, out nextStateController);

		if (nextStateController == _currentStateController)
		{
			return;
		}

		if (_currentStateController != null)
		{
			_currentStateController.Disable(stateName);
		}

		_currentStateController = nextStateController;

		if (_currentStateController != null)
		{
			_currentStateController.Enable(prevStateName, data);
		}
	}
}
