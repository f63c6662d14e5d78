using UnityEngine;

/// <summary>
/// Moves the wizard object with one state controller per board state; SetState follows the
/// board, leaving states it has no controller for in the last one. Its controllers hold still
/// while it is paused.
/// </summary>
public abstract class AbstractWizardMovementController : StateMachineFlowController
{
	protected GameObject _wizardObject;

	public AbstractWizardMovementController(GameObject wizardObject)
	{
		_wizardObject = wizardObject;
	}

	public bool paused { get; private set; }

	public void SetState(string state)
	{
		if (_stateControllers.ContainsKey(state) && stateMachine.state != state)
		{
			stateMachine.state = state;
		}
	}

	/// <summary>
	/// Turns the wizard to face the other way.
	/// </summary>
	public void Flip()
	{
		Vector3 scale = _wizardObject.transform.localScale;
		scale.x = -scale.x;
		_wizardObject.transform.localScale = scale;
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}
}
