/*
 * Asks a yes or no question with a two-item list. The constructor fills in the title and message
 * text, and _Open adds Confirm and Cancel entries after starting the base fade. A choice raises
 * confirm or cancel and then closes the popup.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ConfirmPopup : BasePopup {
	private const string CONFIRM = "CONFIRM";
	private const string CANCEL = "CANCEL";

	public event Action<ConfirmPopup> confirm = delegate {};
	public event Action<ConfirmPopup> cancel = delegate {};

	private ListSelectComponent _listSelect;

	public ConfirmPopup(string title, string message ) : base("CONFIRM_POPUP")
	{
		WBTools.FindChildByName(_container, "Background/ErrorTitle").GetComponent<TextMeshProUGUI>().text = title;
		WBTools.FindChildByName(_container, "Background/Description").GetComponent<TextMeshProUGUI>().text = message;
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
		models.Add(new MenuItemSelectModel(CONFIRM, "POPUP_BUTTON_CONFIRM", null));
		models.Add(new MenuItemSelectModel(CANCEL, "POPUP_BUTTON_CANCEL", null));

		_listSelect = new ListSelectComponent(models, WBTools.FindChildByName(_container, "Background/ButtonContainer"), new Vector3(0, 0), typeof(PopupListSelectElementComponent), true, 13, 60, 260);
		_listSelect.select += _HandleMenuItemSelected;
		// Index 1 is the Cancel entry, the second one added, so it starts highlighted.
		_listSelect.Select(1);
		_listSelect.Update();
	}

	private void _OnConfirm()
	{
		confirm(this);
	}

	private void _OnCancel()
	{
		cancel(this);
	}

	private void _HandleMenuItemSelected(SelectModel selectModel, string controllerId)
	{
		// Unsubscribing first lets only one selection through, even if the list reports another
		// before the close animation finishes.
		_listSelect.select -= _HandleMenuItemSelected;
		if(selectModel.id == CONFIRM)
		{
			_OnConfirm();
			Close();
		}
		if(selectModel.id == CANCEL)
		{
			_OnCancel();
			Close();
		}
	}
}
