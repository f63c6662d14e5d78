/*
 * A single menu button, created from a resource under the popup canvas at a given height, with a
 * text label and a stored callback. Selecting it shows a highlight image while Update pulses its
 * alpha; deselecting it hides the highlight and restores full opacity.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PauseMenuItem : IUpdatable {
	const float _IDLE_ALPHA_CHANGE_TIME = 15f;

	GameObject _button;
	GameObject _selectedImage;

	CanvasGroup _canvasGroup;

	bool _selected;

	public PauseMenuItem(GameObject popupCanvas, float yPos, string itemText, Action action) {
		_button = Singleton<ResourceManager>.instance.InstantiateByName("RECT_BUTTON", Vector3.zero, popupCanvas);

		_selectedImage = _button.FindChildByName("SelectedImage");
		_selectedImage.SetActive(false);

		_action = action;

		Vector3 pos = _button.transform.localPosition;
		pos.y = yPos;
		_button.transform.localPosition = pos;

		GameObject textObj = _button.FindChildByName("Text");
		textObj.GetComponent<Text>().text = itemText;

		_canvasGroup = _button.GetComponent<CanvasGroup>();
	}

	public bool selected {
		get { return _selected; }
		set { _SetSelected(value); }
	}

	event Action _action;
	public Action GetAction() {
		return _action;
	}

	public void Update() {
		if (_selected) {
			float time = Time.realtimeSinceStartup;
			// The sine spans -1 to 1, so alpha swings between 0.5 and 1.0, about 2.4 times a
			// second on real time, unaffected by timeScale.
			_canvasGroup.alpha = Mathf.Sin(time * _IDLE_ALPHA_CHANGE_TIME) / 4f + 0.75f;
		}
	}

	private void _SetSelected(bool value) {
		// Assigning the current value again does nothing, so the highlight and alpha are not
		// reset.
		if (value != _selected) {
			_selected = value;
			_OnSelectChanged();
		}
	}

	private void _OnSelectChanged() {
		_selectedImage.SetActive(selected);
		if (!selected) {
			_canvasGroup.alpha = 1f;
		}
	}
}
