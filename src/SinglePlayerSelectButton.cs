/*
 * Instantiates its skin from a named resource under the parent, sets the skin's child "Text" label
 * and hides its child "Selected". It forwards the skin's mouse clicks and hovers as events
 * carrying the button. The selected property only shows or hides that child. The stored action
 * runs only through Pressed, so a click does nothing until a listener calls Pressed.
 */
using System;
using UnityEngine;

/// <summary>
/// A labelled button of the single-character select screens; Pressed runs its action.
/// </summary>
public class SinglePlayerSelectButton
{
	public event Action<SinglePlayerSelectButton> click;
	public event Action<SinglePlayerSelectButton> mouseEnter;

	public bool selected
	{
		get { return _selectedGraphic.activeSelf; }
		set { _selectedGraphic.SetActive(value); }
	}

	private Action _action;
	private GameObject _selectedGraphic;

	public SinglePlayerSelectButton(string languageId, Vector3 position, GameObject parent, Action action, string resourceName)
	{
		_action = action;

		GameObject skin = Singleton<ResourceManager>.instance.InstantiateByName(resourceName, position, parent);
		// The skin must contain children named "Text", carrying a UILanguageLabel, and "Selected".
		WBTools.FindChildByName(skin, "Text").GetComponent<UILanguageLabel>().languageID = languageId;
		_selectedGraphic = WBTools.FindChildByName(skin, "Selected");
		// Starts unselected whatever the prefab's own state is.
		_selectedGraphic.SetActive(false);

		MouseEventHandler mouseEventHandler = skin.AddComponent<MouseEventHandler>();
		mouseEventHandler.click += _HandleClick;
		mouseEventHandler.mouseEnter += _HandleMouseEnter;
	}

	public void Pressed()
	{
		// The action must be non-null; the constructor does not check it.
		_action();
	}

	private void _HandleClick()
	{
		// With no subscribers the event is null, and invoking it would throw.
		if (click != null)
		{
			click(this);
		}
	}

	private void _HandleMouseEnter()
	{
		if (mouseEnter != null)
		{
			mouseEnter(this);
		}
	}
}
