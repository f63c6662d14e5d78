/*
 * Shows an error title, subtitle and description with Retry and Cancel buttons. Choosing one
 * raises retry or cancel and then closes the popup through the base slide and fade.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ErrorPopup : BasePopup {
	private const string _RETRY = "RETRY";
	private const string _CANCEL = "CANCEL";

	public event Action retry = delegate {};
	public event Action cancel = delegate {};

	private ListSelectComponent _listSelect;

	public ErrorPopup(string title, string subtitle, string description ) : base("ERROR_POPUP")
	{
		WBTools.FindChildByName(_container, "Background/ErrorTitle").GetComponent<TextMeshProUGUI>().text = title;
		WBTools.FindChildByName(_container, "Background/Subtitle").GetComponent<TextMeshProUGUI>().text = subtitle;
		WBTools.FindChildByName(_container, "Background/Description").GetComponent<TextMeshProUGUI>().text = description;
	}

	public override void Cleanup ()
	{
		// Unsubscribes in case the popup is cleaned up before any choice is made.
		if (_listSelect != null) {
			_listSelect.select -= _HandleMenuItemSelected;	
		}

		base.Cleanup ();
	}

	protected override void _Open ()
	{
		base._Open ();

		List<SelectModel> models = new List<SelectModel>();
		models.Add(new MenuItemSelectModel(_RETRY, "POPUP_BUTTON_RETRY", null));
		models.Add(new MenuItemSelectModel(_CANCEL, "POPUP_BUTTON_CANCEL", null));

		_listSelect = new ListSelectComponent(models, WBTools.FindChildByName(_container, "Background/ButtonContainer"), new Vector3(0, 0), typeof(PopupListSelectElementComponent), true, 13, 60, 260);
		_listSelect.select += _HandleMenuItemSelected;
		// There is no Select call here, so which entry starts highlighted is left to
		// ListSelectComponent.
		_listSelect.Update();
	}

	private void _OnRetry()
	{
		retry();
	}

	private void _OnCancel()
	{
		cancel();
	}

	private void _HandleMenuItemSelected(SelectModel selectModel, string controllerId)
	{
		// The handler is removed before acting, so a second selection cannot raise a second event
		// during the close animation.
		_listSelect.select -= _HandleMenuItemSelected;
		if(selectModel.id == _RETRY)
		{
			_OnRetry();
			Close();
		}
		if(selectModel.id == _CANCEL)
		{
			_OnCancel();
			Close();
		}
	}
}
