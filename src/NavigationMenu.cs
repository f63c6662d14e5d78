using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prompts along the bottom of a menu screen (back, continue ...), lined up from the left or
/// the right edge. Clicking one raises action(actionId + INPUT_ID, 1).
/// </summary>
public class NavigationMenu : ICleanup
{
	public const string INPUT_ID = "NAVIGATION_MENU_INPUT";

	private const float _ITEM_SPACING = 300f;

	public event Action<string, float> action;

	private List<NavigationMenuItem> _items = new List<NavigationMenuItem>();
	private int _leftCount;
	private int _rightCount;

	/// <summary>
	/// side is "LEFT" or "RIGHT"; each side fills inwards from its edge.
	/// </summary>
	public NavigationMenuItem AddMenuItem(NavigationMenuItemStruct itemStruct, string side)
	{
		GameObject container = GameObject.Find("UI Root/NavigationMenu/" + side);
		float x = side == "LEFT" ? _leftCount++ * _ITEM_SPACING : -_rightCount++ * _ITEM_SPACING;

		NavigationMenuItem item = new NavigationMenuItem(itemStruct, container, new Vector3(x, 0f, 0f));
		item.click += _HandleItemClick;
		_items.Add(item);
		return item;
	}

	/// <summary>
	/// Null when no item has the action id.
	/// </summary>
	public NavigationMenuItem GetItem(string actionId)
	{
		foreach (NavigationMenuItem item in _items)
		{
			if (item.actionId == actionId)
			{
				return item;
			}
		}
		return null;
	}

	public void Cleanup()
	{
		foreach (NavigationMenuItem item in _items)
		{
			item.click -= _HandleItemClick;
			item.Cleanup();
		}
		_items.Clear();
		_leftCount = 0;
		_rightCount = 0;
	}

	private void _HandleItemClick(NavigationMenuItem item)
	{
		if (action != null)
		{
			action(item.actionId + INPUT_ID, 1f);
		}
	}
}
