using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// A title and a message with one continue button; closes when it is pressed. With autoCleanup
/// the popup removes itself once closed, otherwise its owner cleans it up.
/// </summary>
public class MessagePopup : BasePopup
{
	private const string _CONTINUE = "CONTINUE";

	private ListSelectComponent _listSelect;

	public MessagePopup(string title, string message, bool autoCleanup, bool useMoveInTween) : base("MESSAGE_POPUP", useMoveInTween, autoCleanup)
	{
		WBTools.FindChildByName(_container, "Background/ErrorTitle").GetComponent<TextMeshProUGUI>().text = title;
		WBTools.FindChildByName(_container, "Background/Description").GetComponent<TextMeshProUGUI>().text = message;
	}

	public override void Cleanup()
	{
		if (_listSelect != null)
		{
			_listSelect.select -= _HandleMenuItemSelected;
			_listSelect.Cleanup();
			_listSelect = null;
		}

		base.Cleanup();
	}

	protected override void _Open()
	{
		base._Open();

		List<SelectModel> models = new List<SelectModel>();
		models.Add(new MenuItemSelectModel(_CONTINUE, "POPUP_BUTTON_CONTINUE", null));

		_listSelect = new ListSelectComponent(models, WBTools.FindChildByName(_container, "Background/ButtonContainer"), new Vector3(0, 0), typeof(PopupListSelectElementComponent), true, 13, 60, 260);
		_listSelect.select += _HandleMenuItemSelected;
		_listSelect.Update();
	}

	/// <summary>
	/// Unsubscribes first so a second press during the close animation does nothing.
	/// </summary>
	private void _HandleMenuItemSelected(SelectModel selectModel, string controllerId)
	{
		_listSelect.select -= _HandleMenuItemSelected;
		Close();
	}
}
