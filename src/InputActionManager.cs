using System.Collections.Generic;

/// <summary>
/// A stack of input layers over one base layer (index 0). Only the top layer gets the actions, so
/// a popup's layer silences the screen below it until the popup clears it.
/// </summary>
public class InputActionManager : Singleton<InputActionManager>
{
	private List<InputActionLayer> _layers = new List<InputActionLayer>();

	public bool inputEnabled { get; set; }

	public InputActionLayer inputLayer
	{
		get { return _layers[_layers.Count - 1]; }
	}

	public InputActionManager()
	{
		inputEnabled = true;
		_layers.Add(new InputActionLayer((int)InputActionLayerType.DEFAULT));
	}

	/// <summary>
	/// The new layer goes on top of every layer of its type or lower, and below layers of a higher
	/// type.
	/// </summary>
	public InputActionLayer GetNewInputLayer(int type = 0)
	{
		InputActionLayer layer = new InputActionLayer(type);
		int index = _layers.Count;
		while (index > 1 && _layers[index - 1].type > type)
		{
			index--;
		}
		_layers.Insert(index, layer);
		return layer;
	}

	public InputActionLayer GetNewInputLayer(InputActionLayerType type)
	{
		return GetNewInputLayer((int)type);
	}

	public InputActionLayer GetExistingInputLayer(int index)
	{
		return _layers[index];
	}

	public void ClearInputLayer(InputActionLayer layer)
	{
		_layers.Remove(layer);
	}

	/// <summary>
	/// Hands an action to the top layer (or the given one), unless input is disabled.
	/// </summary>
	public void HandleAction(string actionId, float value, InputActionLayer layer = null)
	{
		if (inputEnabled)
		{
			(layer ?? inputLayer).Dispatch(actionId, value);
		}
	}
}
