using System;

/// <summary>
/// One level of the input stack; it raises action (action id, value) while it is the top layer.
/// </summary>
public class InputActionLayer
{
	public event Action<string, float> action;

	public int type { get; private set; }

	public InputActionLayer(int typeIn)
	{
		type = typeIn;
	}

	public void Dispatch(string actionId, float value)
	{
		if (action != null)
		{
			action(actionId, value);
		}
	}
}
