/*
 * Holds one rebindable key for an input method and remembers the key it was built with; every
 * assignment to inputId raises change.
 */
using UnityEngine;
using System;

/**
 * Keybinding item type
 */
public class KeybindingItemSelectModel : SelectModel
{
	public event Action change;
	
	public KeyCode inputId { get { return _GetInputId(); } set { _SetInputId(value); } }
	public KeyCode defaultKeyCode { get; private set; }
	public string inputMethodId { get; private set; }
	
	private KeyCode _inputId;
	
	// Constructor
	public KeybindingItemSelectModel(string inputMethodIdIn, string idIn, string nameIn, KeyCode inputIdIn) : base(idIn, nameIn, null)
	{
		// Assigning through the property raises change, but no handler can be attached yet inside
		// the constructor.
		inputId = inputIdIn;
		defaultKeyCode = inputIdIn;
		inputMethodId = inputMethodIdIn;
	}
	
	// Revert to the original keycode
	public void Reset()
	{
		// The old binding must be unmapped before inputId is overwritten, because the unmap call
		// is keyed by the current key's name.
		MonoBehaviourSingleton<InputManager>.instance.UnMapInput(inputMethodId, inputId.ToString(), id);
		inputId = defaultKeyCode;
		MonoBehaviourSingleton<InputManager>.instance.MapInput(inputMethodId, inputId.ToString(), id);
	}
	
	// Fire the change event
	private void _OnChange()
	{
		if(change != null)
		{
			change();
		}
	}
	
	// Get inputId
	private KeyCode _GetInputId()
	{
		return _inputId;
	}
	
	// Set inputId
	private void _SetInputId(KeyCode val)
	{
		_inputId = val;
		_OnChange();
	}
}
