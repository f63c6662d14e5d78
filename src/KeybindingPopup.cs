using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Lists the player's key bindings with a reset item below them. UP/DOWN select, CONTINUE on a
/// binding waits for the next key pressed and binds it, CONTINUE on reset restores the defaults,
/// BACK saves the user and closes.
/// </summary>
public class KeybindingPopup : BasePopup
{
	private const float _ROW_HEIGHT = 60f;

	private static readonly KeyCode[] _keyCodes = (KeyCode[])Enum.GetValues(typeof(KeyCode));

	private List<KeybindingItemSelectModel> _keyMapping;
	private List<GameObject> _items = new List<GameObject>();
	private int _selectedIndex;
	private KeybindingItemSelectModel _waitingModel;
	private int _waitStartFrame;
	private int _reboundFrame = -1;
	private GameObject _updateObject;

	public KeybindingPopup() : base("KEYBINDING_POPUP")
	{
	}

	public override void Cleanup()
	{
		if (_inputLayer != null)
		{
			_inputLayer.action -= _HandleAction;
		}

		if (_updateObject != null)
		{
			UnityEngine.Object.Destroy(_updateObject);
			_updateObject = null;
		}

		base.Cleanup();
	}

	protected override void _Open()
	{
		_keyMapping = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").keyMapping;
		GameObject content = WBTools.FindChildByName(_container, "Content");

		for (int i = 0; i <= _keyMapping.Count; i++)
		{
			GameObject item = Singleton<ResourceManager>.instance.InstantiateByName(i < _keyMapping.Count ? "KEYBINDING_ACTION_ITEM" : "KEYBINDING_RESET_ITEM", Vector3.zero, content);
			item.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -i * _ROW_HEIGHT);
			_items.Add(item);
		}

		_updateObject = new GameObject("KeybindingPopupUpdate");
		_updateObject.AddComponent<UpdateHandler>().update += _HandleUpdate;

		_UpdateView();

		base._Open();
	}

	protected override void _HandleInComplete()
	{
		_inputLayer.action += _HandleAction;
	}

	private void _UpdateView()
	{
		for (int i = 0; i < _keyMapping.Count; i++)
		{
			KeybindingItemSelectModel model = _keyMapping[i];
			WBTools.FindChildByName(_items[i], "Action").GetComponent<TextMeshProUGUI>().text = LanguageManager.Gets(model.name);
			WBTools.FindChildByName(_items[i], "Key").GetComponent<TextMeshProUGUI>().text = model == _waitingModel ? "..." : model.inputId.ToString();
		}

		for (int i = 0; i < _items.Count; i++)
		{
			WBTools.FindChildByName(_items[i], "Selected").SetActive(i == _selectedIndex);
		}
	}

	/// <summary>
	/// Actions are ignored while a key is awaited and in the frame its key was bound, so the new
	/// key does not also act on the popup.
	/// </summary>
	private void _HandleAction(string actionId, float value)
	{
		if (value <= 0 || _waitingModel != null || Time.frameCount == _reboundFrame)
		{
			return;
		}

		if (actionId == "UP" || actionId == "DOWN")
		{
			_selectedIndex = (_selectedIndex + (actionId == "UP" ? -1 : 1) + _items.Count) % _items.Count;
		}
		else if (actionId == "CONTINUE" && _selectedIndex < _keyMapping.Count)
		{
			_waitingModel = _keyMapping[_selectedIndex];
			_waitStartFrame = Time.frameCount;
		}
		else if (actionId == "CONTINUE")
		{
			foreach (KeybindingItemSelectModel model in _keyMapping)
			{
				model.Reset();
			}
		}
		else if (actionId == "BACK")
		{
			_inputLayer.action -= _HandleAction;
			Singleton<SaveDataManager>.instance.SaveUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
			Close();
			return;
		}

		_UpdateView();
	}

	/// <summary>
	/// While a binding waits, the first key pressed after the frame the wait began replaces its
	/// key, unmapping the old one.
	/// </summary>
	private void _HandleUpdate()
	{
		if (_waitingModel == null || Time.frameCount == _waitStartFrame)
		{
			return;
		}

		foreach (KeyCode keyCode in _keyCodes)
		{
			if (Input.GetKeyDown(keyCode))
			{
				InputManager inputManager = MonoBehaviourSingleton<InputManager>.instance;
				inputManager.UnMapInput(_waitingModel.inputMethodId, _waitingModel.inputId.ToString(), _waitingModel.id);
				_waitingModel.inputId = keyCode;
				inputManager.MapInput(_waitingModel.inputMethodId, keyCode.ToString(), _waitingModel.id);
				_waitingModel = null;
				_reboundFrame = Time.frameCount;
				_UpdateView();
				return;
			}
		}
	}
}
