/*
 * Instantiates its prefab under the parent at construction and sets the prefab's child "Label" to
 * a language id. It forwards the object's mouse clicks as a click event carrying the item, so a
 * menu can read the chosen actionId. Cleanup unhooks the handler and destroys the object, so the
 * item cannot be used afterwards.
 */
using System;
using UnityEngine;

/// <summary>
/// One prompt of a NavigationMenu: a prefab with a language label, clickable with the mouse.
/// </summary>
public class NavigationMenuItem : ICleanup
{
	public event Action<NavigationMenuItem> click;

	public string actionId { get; private set; }

	public string languageId
	{
		get { return _label.languageID; }
		set { _label.languageID = value; }
	}

	private GameObject _gameObject;
	private UILanguageLabel _label;
	private MouseEventHandler _mouseEventHandler;

	public NavigationMenuItem(NavigationMenuItemStruct itemStruct, GameObject parent, Vector3 position)
	{
		actionId = itemStruct.actionId;

		_gameObject = Singleton<ResourceManager>.instance.InstantiateByName(itemStruct.resource, position, parent);
		// The prefab must contain a child named "Label" that carries a UILanguageLabel.
		_label = WBTools.FindChildByName(_gameObject, "Label").GetComponent<UILanguageLabel>();
		// Set through the property, which writes to _label, so _label must be assigned first.
		languageId = itemStruct.languageId;

		_mouseEventHandler = _gameObject.AddComponent<MouseEventHandler>();
		_mouseEventHandler.click += _HandleClick;
	}

	public void SetActive(bool value)
	{
		_gameObject.SetActive(value);
	}

	public void Cleanup()
	{
		// Unhooks before destroying the object, so no click reaches the item after Cleanup.
		_mouseEventHandler.click -= _HandleClick;
		GameObject.Destroy(_gameObject);
	}

	private void _HandleClick()
	{
		// With no subscribers the event is null, and invoking it would throw.
		if (click != null)
		{
			click(this);
		}
	}
}
