/*
 * Builds and drives a column-wrapping list of selectable elements from a list of models. Each
 * model becomes an element by reflection on a renderer type, gets an instantiated skin, and is
 * placed top to bottom, with a new column begun after numColumnElements items. Every selection
 * change goes through _UpdateSelected, which moves the selected flag and raises highlight.
 * Presses, from CONTINUE actions or clicks, raise select with a controller id. Input comes from
 * the global input layer when handleOwnInput is set, or from the owner through ReceiveGameAction
 * and Move.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ListSelectComponent : ICleanup, IUpdatable
{
	public event Action<SelectModel, string> select;
	public event Action<SelectModel> highlight;

	public int columns { get; private set; }
	public List<ListSelectElementComponent> listElements { get; private set; }

	public SelectModel selected { get { return _GetSelected(); } }
	public int selectedIndex { get { return _selectedIndex; } }
	public ListSelectElementComponent selectedElement { get { return _selectedElement; } }

	public const int DEFAULT_NUM_COLUMN_ELEMENTS = 13;
	public const int DEFAULT_ROW_SEPARATION = 60;
	public const int DEFAULT_COL_SEPERATION = 260;

	private const int _HALF_COLUMN_SEPARATION = (DEFAULT_COL_SEPERATION / 2);

	private List<SelectModel> _data;
	private Type _itemRenderer;
	private Dictionary<Type, Type> _itemRendererByModelType;
	private ListSelectElementComponent _selectedElement;
	private int _selectedIndex = 0;
	/// <summary>
	/// Suffixes appended to action names when matching input; the default of one empty string makes
	/// the bare "UP", "DOWN" and "CONTINUE" match.
	/// </summary>
	private string[] _controllerIds;
	private int _rowSeparation;
	private InputActionLayer _inputLayer;
	private bool _handleOwnInput;
	/// <summary>
	/// Used by Move to jump a whole column left or right.
	/// </summary>
	private int _itemsPerColumn = 0;

	/// <summary>
	/// Every model's runtime type needs an entry in the map, since GetType() is looked up exactly
	/// and _itemRenderer is not set on this path.
	/// </summary>
	public ListSelectComponent(List<SelectModel> data, GameObject parent, Vector3 pos, Dictionary<Type, Type> itemRendererByModel, bool handleOwnInput = true, int numColumnElements = DEFAULT_NUM_COLUMN_ELEMENTS, int rowSeparation = DEFAULT_ROW_SEPARATION, int colSeperation = DEFAULT_COL_SEPERATION, string[] controllerIds = null)
	{
		_itemRendererByModelType = itemRendererByModel;

		_ListSelectComponent(data, parent, pos, handleOwnInput, numColumnElements, rowSeparation, colSeperation, controllerIds);
	}

	public ListSelectComponent(List<SelectModel> data, GameObject parent, Vector3 pos, Type itemRenderer, bool handleOwnInput = true, int numColumnElements = DEFAULT_NUM_COLUMN_ELEMENTS, int rowSeparation = DEFAULT_ROW_SEPARATION, int colSeperation = DEFAULT_COL_SEPERATION, string[] controllerIds = null)
	{
		_itemRenderer = itemRenderer;

		_ListSelectComponent(data, parent, pos, handleOwnInput, numColumnElements, rowSeparation, colSeperation, controllerIds);
	}

	// itemsPerColumn is the amount of elements per column | rowSeparation is the vertical spacing between elements
	private void _ListSelectComponent(List<SelectModel> data, GameObject parent, Vector3 pos, bool handleOwnInput = true, int numColumnElements = DEFAULT_NUM_COLUMN_ELEMENTS, int rowSeparation = DEFAULT_ROW_SEPARATION, int colSeperation = DEFAULT_COL_SEPERATION, string[] controllerIds = null)
	{
		// data must hold at least one model, because _UpdateSelected at the end reads
		// listElements[0].
		_itemsPerColumn = numColumnElements;
		_data = data;
		_rowSeparation = rowSeparation;
		_handleOwnInput = handleOwnInput;
		_controllerIds = controllerIds != null ? controllerIds : new string[] { string.Empty };

		listElements = new List<ListSelectElementComponent>();

		float originalY = pos.y;
		int itemsOnColumn = 0;

		columns = 1;

		int num = 1;
		// Layout example with 13 per column and rows 60 apart: models 0 to 12 sit at y, y-60 and
		// so on down to y-720, and model 13 starts the second column at x+260, back at y.
		foreach (SelectModel model in _data)
		{
			Type itemRenderer = _itemRenderer;

			if (_itemRendererByModelType != null)
			{
				Type modelType = model.GetType();

				if (_itemRendererByModelType.ContainsKey(modelType))
				{
					itemRenderer = _itemRendererByModelType[modelType];
				}
			}

			// Each renderer needs a public constructor taking one SelectModel, since Activator
			// passes the model as the only argument.
			ListSelectElementComponent element = (ListSelectElementComponent)Activator.CreateInstance(itemRenderer, new object[] { model });
			GameObject skin = Singleton<ResourceManager>.instance.InstantiateByName(element.resourceName, Vector3.zero, parent);

			element.SetSkin(skin);
			// SetSkin has hooked the element to its skin's mouse events; the list now listens to
			// the element's own click and mouseOver.
			element.click += _HandleItemClicked;
			element.mouseOver += _HandleItemMouseOver;

			skin.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x, pos.y);

			listElements.Add(element);

			pos.y -= _rowSeparation;
			itemsOnColumn++;

			if (itemsOnColumn >= numColumnElements)
			{
				pos.y = originalY;
				pos.x += colSeperation;
				columns++;
				itemsOnColumn = 0;
			}

			num++;
		}

		// Selects index 0 and raises highlight, so owners that attach handlers after construction
		// miss this first event.
		_UpdateSelected();

		if (_handleOwnInput)
		{
			_inputLayer = Singleton<InputActionManager>.instance.inputLayer;
			_inputLayer.action += _HandleAction;
		}
	}

	public void Cleanup()
	{
		if (_inputLayer != null)
		{
			_inputLayer.action -= _HandleAction;
		}

		// Each element unhooks its mouse events and destroys its skin.
		foreach(ListSelectElementComponent component in listElements)
		{
			component.Cleanup();
		}
	}

	public void Update()
	{
		foreach (ListSelectElementComponent item in listElements)
		{
			item.Update();
		}
	}

	public ListSelectElementComponent GetListElement(int index)
	{
		// Only the upper bound is checked; indices at or past the end return null.
		if (index < listElements.Count)
		{
			return listElements[index];
		}

		return null;
	}

	public void ReceiveGameAction(string actionID, float value, List<string> controllerIds = null)
	{
		// Ids passed here replace the stored suffixes and stay in effect for later actions too.
		if (controllerIds != null)
		{
			_controllerIds = controllerIds.ToArray();
		}
		_HandleAction(actionID, value);
	}

	public void Select (int index)
	{
		// Clamps rather than wraps: with 5 elements, -3 selects 0 and 99 selects 4. Unlike Move,
		// no sound plays.
		if (index < 0)
		{
			index = 0;
		}

		if (index > listElements.Count - 1)
		{
			index = listElements.Count - 1;
		}

		_selectedIndex = index;
		_UpdateSelected();
	}

	public bool Move(Vector2 direction)
	{
		// Vertical input wins over horizontal. y is rounded to a step, so 0.6 moves one down and
		// -1 moves one up, wrapping at the ends.
		if (direction.y != 0)
		{
			_Select(Mathf.RoundToInt(direction.y));
			return true;
		}
		else if (direction.x != 0 && columns > 1)
		{
			// With 13 per column and 20 elements: from 5, right goes to 18. From 10, 23 is past
			// the end, but column 0 differs from the last column (19 / 13 = 1), so it lands on 19.
			// From 15 it is already in the last column and returns false.
			if (direction.x > 0)
			{
				if (_selectedIndex + _itemsPerColumn < listElements.Count)
				{
					_selectedIndex = _selectedIndex + _itemsPerColumn;
					_PlayUIAudio();
					_UpdateSelected();
					return true;
				}
				else if (_selectedIndex / _itemsPerColumn != (listElements.Count - 1) / _itemsPerColumn)
				{
					_selectedIndex = listElements.Count - 1;
					_PlayUIAudio();
					_UpdateSelected();
					return true;
				}

				return false;
			}
			else
			{
				// Left moves a full column back and fails in the first column.
				if (_selectedIndex - _itemsPerColumn >= 0)
				{
					_selectedIndex = _selectedIndex - _itemsPerColumn;
					_PlayUIAudio();
					_UpdateSelected();
					return true;
				}

				return false;
			}
		}

		return false;
	}

	private void _Select (int dir)
	{
		// Wraps at either end: past the last element goes to 0, and before 0 goes to the last.
		// Steps larger than one still land on those ends rather than wrapping modulo.
		_selectedIndex += dir;

		if(_selectedIndex > listElements.Count-1)
		{
			_selectedIndex = 0;
		}				

		else if( _selectedIndex < 0)
		{
			_selectedIndex = listElements.Count-1;
		}

		_PlayUIAudio();
		_UpdateSelected();
	}

	private void _UpdateSelected ()
	{
		// Clears the old flag before setting the new one; highlight is raised even when the index
		// did not change.
		if (_selectedElement != null)
		{
			_selectedElement.selected = false;
		}

		_selectedElement = listElements[_selectedIndex];
		_selectedElement.selected = true;
		_OnHighlight();
	}

	private void _OnSelect(string controllerId)
	{
		if (select != null)
		{
			select(_selectedElement.data, controllerId);
		}
	}

	private void _OnHighlight()
	{
		if (highlight != null && _selectedElement != null)
		{
			highlight(_selectedElement.data);
		}
	}

	private void _PlayUIAudio()
	{
		new LocalRandomAudioEffect(new string[] { AudioName.MENU_SELECT_01, AudioName.MENU_SELECT_02, AudioName.MENU_SELECT_03, AudioName.MENU_SELECT_04 }, 1f, 0f, .95f, 1.05f, false, false, true).Start();
	}

	private void _HandleItemMouseOver(ListSelectElementComponent item)
	{
		int index = listElements.IndexOf(item);

		// The sound plays only when hovering moves the selection to another element.
		if (_selectedIndex != index)
		{
			_PlayUIAudio();
		}
		
		_selectedIndex = index;
		_OnHighlight();
		_UpdateSelected();
	}

	private void _HandleItemClicked(ListSelectElementComponent item)
	{
		// The current selection is pressed, not the item argument; clicks report the controller id
		// "KEYBOARD".
		_PlayUIAudio();
		_selectedElement.Pressed();
		_OnSelect("KEYBOARD");
	}

	private void _HandleAction(string actionId, float value)
	{
		// The selected element may consume the action first; the base element never does, since
		// its HandleAction returns false.
		if (_selectedElement != null && _selectedElement.HandleAction(actionId, value))
		{
			return;
		}

		// An action must be the base name plus one of the stored suffixes, e.g. "CONTINUE" with
		// suffix "2" becomes "CONTINUE2", and only positive values count.
		foreach (string c in _controllerIds)
		{
			if (actionId == "UP" + c && value > 0f)
			{
				_Select(-1);
			}
			else if (actionId == "DOWN" + c && value > 0f)
			{
				_Select(1);
			}
			else if (actionId == "CONTINUE" + c && value > 0f)
			{
				_PlayUIAudio();
				_selectedElement.Pressed();
				_OnSelect(c);
			}
		}
	}

	private SelectModel _GetSelected()
	{
		if (_selectedElement != null)
		{
			return _selectedElement.data;
		}
		return null;
	}
}
