/*
 * Wraps one main menu button object. It adds a mouse handler to the object and forwards clicks and
 * hovers as events that pass the item itself. Select and Deselect swap which child objects are
 * active and tint the top bar.
 */
using UnityEngine;
using System;

public class MainMenuItem
{
	public event Action<MainMenuItem> click;
	public event Action<MainMenuItem> mouseEnter;

	private GameObject _topBar;
	private GameObject _selected;
	private GameObject _selectedText;
	private GameObject _deselectedText;

	MouseEventHandler _mouseEventHandler;

	public MainMenuItem(GameObject skin)
	{
		// Each construction adds a new handler component, and Cleanup only unsubscribes from it,
		// leaving the component on the object.
		_mouseEventHandler = skin.AddComponent<MouseEventHandler>();
		_mouseEventHandler.click += _OnClick;
		_mouseEventHandler.mouseEnter += _OnMouseEnter;
		// The paths are relative to the skin. Select and Deselect use all four objects, so each
		// must exist in the skin.
		_topBar = WBTools.FindChildByName(skin, "Selected/TopBar");
		_selected = WBTools.FindChildByName(skin, "Selected");
		_selectedText = WBTools.FindChildByName(skin, "Selected/SelectedText");
		_deselectedText = WBTools.FindChildByName(skin, "Deselected/DeselectedText");
	}

	public void Cleanup()
	{
		if(_mouseEventHandler != null)
		{
			_mouseEventHandler.click -= _OnClick;
			_mouseEventHandler.mouseEnter -= _OnMouseEnter;
		}

	}

	public void Select()
	{
		_selectedText.SetActive(true);
		_deselectedText.SetActive(false);
		_selected.SetActive(true);
		CanvasRenderer topBarCanvasRenderer = _topBar.GetComponent<CanvasRenderer>();
		// The top bar lies under Selected, and its tint is set to white here and to clear in
		// Deselect.
		topBarCanvasRenderer.SetColor(Color.white);
	}

	public void Deselect()
	{
		_selectedText.SetActive(false);
		_deselectedText.SetActive(true);
		_selected.SetActive(false);
		CanvasRenderer topBarCanvasRenderer = _topBar.GetComponent<CanvasRenderer>();
		topBarCanvasRenderer.SetColor(Color.clear);
	}

	private void _OnClick()
	{
		if(click != null)
		{
			click(this);
		}
	}

	private void _OnMouseEnter()
	{
		if(mouseEnter != null)
		{
			mouseEnter(this);
		}
	}
}
