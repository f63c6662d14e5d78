using UnityEngine;

/// <summary>
/// A source of raw input (keyboard, pads); it reports each change to the InputManager.
/// </summary>
public abstract class AbstractInputMethod : MonoBehaviour
{
	/// <summary>
	/// The id bindings name this method by: its class name, e.g. "KeyInputMethod".
	/// </summary>
	public string id
	{
		get { return GetType().Name; }
	}

	/// <summary>
	/// value is 1 for a press, 0 for a release, or an axis position.
	/// </summary>
	protected void _OnInput(string inputId, string controllerId, float value)
	{
		MonoBehaviourSingleton<InputManager>.instance.HandleInput(id, inputId, controllerId, value);
	}
}
