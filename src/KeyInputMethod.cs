using System;
using UnityEngine;

/// <summary>
/// The keyboard: each key press and release, by the key's name, from controller "KEYBOARD".
/// </summary>
public class KeyInputMethod : AbstractInputMethod
{
	private const string _CONTROLLER_ID = "KEYBOARD";

	private static readonly KeyCode[] _keyCodes = (KeyCode[])Enum.GetValues(typeof(KeyCode));

	void Update()
	{
		foreach (KeyCode keyCode in _keyCodes)
		{
			if (Input.GetKeyDown(keyCode))
			{
				_OnInput(keyCode.ToString(), _CONTROLLER_ID, 1f);
			}
			else if (Input.GetKeyUp(keyCode))
			{
				_OnInput(keyCode.ToString(), _CONTROLLER_ID, 0f);
			}
		}
	}
}
