using System.Collections.Generic;

/// <summary>
/// Turns the raw inputs of the input methods into actions for the top input layer, by the
/// bindings mapped per input method. Each action reaches the layer twice: with the id of the
/// controller it came from as a suffix (e.g. "CONTINUEKEYBOARD") and without it ("CONTINUE").
/// </summary>
public class InputManager : MonoBehaviourSingleton<InputManager>
{
	// input method id -> input id -> action ids
	private Dictionary<string, Dictionary<string, List<string>>> _mappings = new Dictionary<string, Dictionary<string, List<string>>>();

	public void MapInput(AbstractInputMethod inputMethod, string inputId, string actionId)
	{
		MapInput(inputMethod.id, inputId, actionId);
	}

	/// <summary>
	/// A pair already mapped is not added twice.
	/// </summary>
	public void MapInput(string inputMethodId, string inputId, string actionId)
	{
		if (!_mappings.ContainsKey(inputMethodId))
		{
			_mappings.Add(inputMethodId, new Dictionary<string, List<string>>());
		}

		if (!_mappings[inputMethodId].ContainsKey(inputId))
		{
			_mappings[inputMethodId].Add(inputId, new List<string>());
		}

		if (!_mappings[inputMethodId][inputId].Contains(actionId))
		{
			_mappings[inputMethodId][inputId].Add(actionId);
		}
	}

	public void UnMapInput(string inputMethodId, string inputId, string actionId)
	{
		if (_mappings.ContainsKey(inputMethodId) && _mappings[inputMethodId].ContainsKey(inputId))
		{
			_mappings[inputMethodId][inputId].Remove(actionId);
		}
	}

	/// <summary>
	/// Bindings made per controller (input id with the controller id appended) come before the
	/// plain ones for the same input.
	/// </summary>
	public void HandleInput(string inputMethodId, string inputId, string controllerId, float value)
	{
		Dictionary<string, List<string>> mappings;
		List<string> actionIds;
		if (!_mappings.TryGetValue(inputMethodId, out mappings)
			|| !(mappings.TryGetValue(inputId + controllerId, out actionIds) || mappings.TryGetValue(inputId, out actionIds)))
		{
			return;
		}

		InputActionManager actionManager = Singleton<InputActionManager>.instance;
		// All actions of one input go to the layer on top when it came: a popup it opens gets none.
		InputActionLayer layer = actionManager.inputLayer;
		foreach (string actionId in actionIds.ToArray())
		{
			string plainActionId = controllerId != string.Empty && actionId.EndsWith(controllerId)
				? actionId.Substring(0, actionId.Length - controllerId.Length)
				: actionId;
			actionManager.HandleAction(plainActionId + controllerId, value, layer);
			if (controllerId != string.Empty)
			{
				actionManager.HandleAction(plainActionId, value, layer);
			}
		}
	}
}
