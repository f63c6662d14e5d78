using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A row (HORIZONTAL) or column of items of which one is current. While enabled, the listed
/// controllers scroll it (LEFT/RIGHT or UP/DOWN); the content slides so the current item sits at
/// the container's origin. A click selects the current item, hovering raises mouseOver.
/// </summary>
public class ScrollPanelComponent : ICleanup
{
	public const string HORIZONTAL = "HORIZONTAL";

	private const float _DEFAULT_SPACING = 200f;
	private const float _TWEEN_TIME = 0.25f;

	public event Action mouseOver;
	public event Action<SelectModel, int, string> selected;
	public event Action<SelectModel, int> change;
	public event Action scrollMove;
	public event Action<ScrollPanelItemRenderer> itemAdded;

	/// <summary>
	/// Only an enabled panel takes input.
	/// </summary>
	public bool enabled;

	/// <summary>
	/// Null lets the plain action ids (no controller suffix) scroll the panel.
	/// </summary>
	public List<string> controllerIds;

	public int selectedIndex { get; private set; }

	public SelectModel selectedValue
	{
		get { return _items.Count > 0 ? _items[selectedIndex] : null; }
	}

	public bool visible
	{
		get { return _content.activeSelf; }
		set { _content.SetActive(value); }
	}

	public bool tweenActive
	{
		get { return _tween != null && _tween.IsActive(); }
	}

	private GameObject _container;
	private GameObject _content;
	private List<SelectModel> _items;
	private List<ScrollPanelItemRenderer> _renderers = new List<ScrollPanelItemRenderer>();
	private Type _rendererType;
	private InputActionLayer _inputLayer;
	private bool _horizontal;
	private float _spacing;
	private bool _loop;
	private bool _hideOthers;
	private Tweener _tween;
	private MouseEventHandler _mouseEventHandler;

	/// <summary>
	/// rendererType needs a constructor taking the model. loop wraps scrolling at the ends;
	/// hideOthers shows only the current item.
	/// </summary>
	public ScrollPanelComponent(GameObject container, List<SelectModel> items, Type rendererType, InputActionLayer inputLayer, int index, List<string> controllerIdsIn, string direction = null, float spacing = _DEFAULT_SPACING, bool loop = false, bool hideOthers = false)
	{
		_container = container;
		_rendererType = rendererType;
		_inputLayer = inputLayer;
		_horizontal = direction == HORIZONTAL;
		_spacing = spacing;
		_loop = loop;
		_hideOthers = hideOthers;
		controllerIds = controllerIdsIn;

		_content = new GameObject("ScrollContent");
		_content.transform.SetParent(_container.transform, false);

		_mouseEventHandler = _container.AddComponent<MouseEventHandler>();
		_mouseEventHandler.mouseEnter += _HandleMouseEnter;
		_mouseEventHandler.click += _HandleClick;

		_inputLayer.action += _HandleAction;

		_Build(items, index);
	}

	/// <summary>
	/// Replaces the items, keeping the current index where the new list allows it.
	/// </summary>
	public void SetItems(List<SelectModel> items)
	{
		_Build(items, selectedIndex);
	}

	/// <summary>
	/// Raises selected for the current item as if the controller chose it.
	/// </summary>
	public void SelectCurrent(string controllerId)
	{
		if (selected != null)
		{
			selected(selectedValue, selectedIndex, controllerId);
		}
	}

	public ScrollPanelItemRenderer GetCurrentItemRenderer()
	{
		return _renderers.Count > 0 ? _renderers[selectedIndex] : null;
	}

	public List<ScrollPanelItemRenderer> GetItemRenderers()
	{
		return _renderers;
	}

	public void Cleanup()
	{
		_inputLayer.action -= _HandleAction;
		_mouseEventHandler.mouseEnter -= _HandleMouseEnter;
		_mouseEventHandler.click -= _HandleClick;
		UnityEngine.Object.Destroy(_mouseEventHandler);
		_KillTween();
		_ClearRenderers();
		UnityEngine.Object.Destroy(_content);
	}

	private void _Build(List<SelectModel> items, int index)
	{
		_ClearRenderers();
		_items = items;
		selectedIndex = Mathf.Clamp(index, 0, Mathf.Max(0, _items.Count - 1));

		for (int i = 0; i < _items.Count; i++)
		{
			ScrollPanelItemRenderer renderer = (ScrollPanelItemRenderer)Activator.CreateInstance(_rendererType, _items[i]);
			renderer.skin.transform.SetParent(_content.transform, false);
			renderer.skin.transform.localPosition = _GetOffset(i);
			_renderers.Add(renderer);
			if (itemAdded != null)
			{
				itemAdded(renderer);
			}
		}

		_KillTween();
		_content.transform.localPosition = -_GetOffset(selectedIndex);
		_UpdateVisibility();
	}

	private void _ClearRenderers()
	{
		foreach (ScrollPanelItemRenderer renderer in _renderers)
		{
			renderer.Cleanup();
		}
		_renderers.Clear();
	}

	private Vector3 _GetOffset(int index)
	{
		return _horizontal ? new Vector3(index * _spacing, 0f, 0f) : new Vector3(0f, -index * _spacing, 0f);
	}

	private void _Move(int direction)
	{
		int index = selectedIndex + direction;
		if (_loop)
		{
			index = (index + _items.Count) % _items.Count;
		}
		else
		{
			index = Mathf.Clamp(index, 0, _items.Count - 1);
		}

		if (index == selectedIndex)
		{
			return;
		}

		selectedIndex = index;
		_KillTween();
		_tween = _content.transform.DOLocalMove(-_GetOffset(selectedIndex), _TWEEN_TIME).SetEase(Ease.OutQuad);
		_UpdateVisibility();

		if (scrollMove != null)
		{
			scrollMove();
		}
		_OnChange();
	}

	private void _UpdateVisibility()
	{
		if (_hideOthers)
		{
			for (int i = 0; i < _renderers.Count; i++)
			{
				_renderers[i].skin.SetActive(i == selectedIndex);
			}
		}
	}

	private void _KillTween()
	{
		if (tweenActive)
		{
			_tween.Kill();
		}
		_tween = null;
	}

	private void _OnChange()
	{
		if (change != null && _items.Count > 0)
		{
			change(selectedValue, selectedIndex);
		}
	}

	private void _HandleAction(string actionId, float value)
	{
		if (!enabled || value <= 0f || _items.Count == 0)
		{
			return;
		}

		string back = _horizontal ? "LEFT" : "UP";
		string forward = _horizontal ? "RIGHT" : "DOWN";
		foreach (string controllerId in controllerIds != null ? controllerIds : new List<string> { string.Empty })
		{
			if (actionId == back + controllerId)
			{
				_Move(-1);
			}
			else if (actionId == forward + controllerId)
			{
				_Move(1);
			}
		}
	}

	private void _HandleMouseEnter()
	{
		if (mouseOver != null)
		{
			mouseOver();
		}
	}

	/// <summary>
	/// Mouse clicks are reported with the KEYBOARD controller id, as in ListSelectComponent.
	/// </summary>
	private void _HandleClick()
	{
		if (enabled)
		{
			SelectCurrent("KEYBOARD");
		}
	}
}
