/*
 * List element for popup lists whose skin has a "Selected" background with its own label and a
 * separate "Deselected/Label"; both labels show the localized model name. Selection swaps which
 * label is active and turns the background white or clear. Update reapplies this on each call.
 */
using UnityEngine;
using TMPro;

public class PopupListSelectElementComponent : ListSelectElementComponent
{
	protected TextMeshProUGUI _label;
	protected TextMeshProUGUI _deselectedLabel;

	private CanvasRenderer _backgroundRenderer;
	private GameObject _labelObject;
	private GameObject _deselectedLabelObject;

	public PopupListSelectElementComponent(SelectModel dataIn) : base(dataIn, "POPUP_LIST_ITEM")
	{

	}

	public override void SetSkin(GameObject skinIn)
	{
		base.SetSkin(skinIn);

		GameObject backgroundObject = skin.FindChildByName("Selected");
		_backgroundRenderer = backgroundObject.GetComponent<CanvasRenderer>();

		_labelObject = backgroundObject.FindChildByName("Label");
		_deselectedLabelObject = skin.FindChildByName("Deselected/Label");

		// Missing labels are skipped, so a skin may omit either one.
		if (_labelObject != null)
		{
			_label = _labelObject.GetComponent<TextMeshProUGUI>();
			_label.text = LanguageManager.Gets(data.name);
		}

		if (_deselectedLabelObject != null)
		{
			_deselectedLabel = _deselectedLabelObject.GetComponent<TextMeshProUGUI>();
			_deselectedLabel.text = LanguageManager.Gets(data.name);
		}

		// Repeated after the lookups because the base SetSkin rendered while these fields were
		// still null.
		_UpdateView();
	}

	public override void Update()
	{
		_UpdateView();
		base.Update();
	}

	protected override void _UpdateView()
	{
		if (selected)
		{
			_Select();
		}
		else
		{
			_Deselect();
		}
	}

	private void _Select()
	{
		if (_backgroundRenderer != null)
		{
			_backgroundRenderer.SetColor(Color.white);
		}
		if (_deselectedLabelObject != null)
		{
			_deselectedLabelObject.SetActive(false);
		}
		if (_labelObject != null)
		{
			_labelObject.SetActive(true);
		}
	}

	private void _Deselect()
	{
		if (_backgroundRenderer != null)
		{
			_backgroundRenderer.SetColor(Color.clear);
		}
		if (_deselectedLabelObject != null)
		{
			_deselectedLabelObject.SetActive(true);
		}
		if (_labelObject != null)
		{
			_labelObject.SetActive(false);
		}
	}
}
