/*
 * Base list element: it keeps its model and its skin's resource name, and turns the skin's mouse
 * click and enter into click and mouseOver events carrying itself. Whenever selected changes, it
 * re-renders through _UpdateView. Subclasses override SetSkin, _UpdateView, HandleAction, Update
 * and Pressed; the defaults do nothing or decline the action.
 */
using UnityEngine;
using System;

public class ListSelectElementComponent : ICleanup, IUpdatable
{
	public event Action<ListSelectElementComponent> click;
	public event Action<ListSelectElementComponent> mouseOver;

	public GameObject skin { get; protected set; }

	public int index;

	public bool selected { get { return _selected; } set { _SetSelected(value); } }
	public SelectModel data { get; private set; }
	public string resourceName { get; protected set; }

	private MouseEventHandler _mouseEventHandler;
	private bool _selected = false;

	public ListSelectElementComponent(SelectModel dataIn, string resourceNameIn = null)
	{
		data = dataIn;

		// An explicit resource name wins; otherwise the model's own resourceName is used, and that
		// may be null too.
		if (resourceNameIn == null)
		{
			if (dataIn.resourceName != null)
			{
				resourceNameIn = dataIn.resourceName;
			}
		}

		resourceName = resourceNameIn;
	}

	public virtual void SetSkin (GameObject skinIn)
	{
		skin = skinIn;

		_mouseEventHandler = skin.AddComponent<MouseEventHandler>();
		_mouseEventHandler.click += _HandleClick;
		_mouseEventHandler.mouseEnter += _HandleMouseEnter;

		// Subclasses that override SetSkin reach this call before their own fields are set, so
		// their _UpdateView must cope with missing parts.
		_UpdateView();
	}

	public virtual void Cleanup()
	{
		if (_mouseEventHandler != null)
		{
			_mouseEventHandler.click -= _HandleClick;
			_mouseEventHandler.mouseEnter -= _HandleMouseEnter;
		}

		if (skin != null)
		{
			GameObject.Destroy(skin);
		}
	}

	public virtual bool HandleAction(string actionId, float value)
	{
		return false;
	}

	public virtual void Update()
	{

	}

	public virtual void Pressed()
	{
		
	}

	private void _HandleMouseEnter ()
	{
		if (mouseOver != null)
		{
			mouseOver(this);
		}
	}

	private void _HandleClick ()
	{
		if (click != null)
		{
			click(this);
		}
	}

	protected virtual void _SetSelected(bool value)
	{
		_selected = value;
		_UpdateView();
	}

	protected virtual void _UpdateView()
	{
		
	}
}
