/// <summary>
/// Base of every state controller, for the app's screens (StateManager) and a game's phases
/// (StateMachineFlowController): enabled on entering its state, disabled on leaving it.
/// </summary>
public abstract class AbstractStateController : ICleanup
{
	/// <summary>
	/// The flow controller that holds this state, set when the state is added to it.
	/// </summary>
	protected StateMachineFlowController _stateFlowController;

	public void SetStateFlowController(StateMachineFlowController stateFlowController)
	{
		_stateFlowController = stateFlowController;
	}

	public virtual void Enable(string prevStateName, object data = null)
	{
	}

	public virtual void Disable(string nextStateName)
	{
	}

	/// <summary>
	/// Called every frame while the state is active.
	/// </summary>
	public virtual void UpdateController()
	{
	}

	public virtual void Cleanup()
	{
	}
}
