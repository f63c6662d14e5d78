/*
 * Opens an overview popup with a controls page followed by every registered game-mode overview in
 * a horizontal scroll panel, with page dots below. Opening refreshes the input views for the given
 * controller, builds the panel with ExplanationOverviewItem renderers and hands the controller id
 * to every renderer, both existing and later ones. BACK input or a click on the Back object closes
 * it, and Cleanup unhooks each handler it attached.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class ExplanationOverviewPopup : BasePopup
{
	private List<SelectModel> _explanations;
	private ScrollPanelComponent _scrollPanelComponent;
	private ExplanationPagination _overlayPopup;
	private MouseEventHandler _backMouseEventHandler;
	private string _controllerId;

	public ExplanationOverviewPopup(string controllerId) : base("EXPLANATION_OVERVIEW_POPUP", true, false)
	{
		this._controllerId = controllerId;
	}

	public override void Cleanup()
	{
		if(_inputLayer != null)
		{
			_inputLayer.action -= _HandleAction;
		}

		if (_scrollPanelComponent != null)
		{
			_scrollPanelComponent.change -= _HandlePanelChanged;
			_scrollPanelComponent.itemAdded -= _HandleItemAdded;
			_scrollPanelComponent.Cleanup();
		}

		if(_backMouseEventHandler != null)
		{
			_backMouseEventHandler.click -= _HandleBackClicked;
		}		

		base.Cleanup();
	}

	protected override void _Open()
	{	
		// A null controller id leaves the current input views unchanged.
		if (_controllerId != null) 
		{
			InControl.InputDevice controllerDevice = MonoBehaviourSingleton<ControllerManager>.instance.GetDeviceForControllerId (_controllerId);
			if (controllerDevice != null) 
			{
				Singleton<InputViewManager>.instance.UpdateInputViews (controllerDevice.Name, true);
			} 
			else 
			{
				Singleton<InputViewManager>.instance.UpdateInputViews (0, true);
			}
		}

		_explanations = new List<SelectModel> ();

		// The controls page always comes first, so page index 0 is the controls card.
		_explanations.Add (new SelectModel (ExplanationOverviewItem.CONTROLS_ITEM, ExplanationOverviewItem.CONTROLS_ITEM, null));

		foreach(ExplanationOverviewModel model in Singleton<ExplanationManager>.instance.GetOverviewExplanations())
		{
			_explanations.Add (model);
		}

		_scrollPanelComponent = new ScrollPanelComponent (WBTools.FindChildByName(_container, "ScrollComponent"), _explanations, typeof(ExplanationOverviewItem), _inputLayer, 0, null, "HORIZONTAL", 2000, true, true);
		_scrollPanelComponent.enabled = true;

		_scrollPanelComponent.change += _HandlePanelChanged; 
		_scrollPanelComponent.itemAdded += _HandleItemAdded;

		// Applies the controller id to renderers that already exist; later ones receive it through
		// itemAdded.
		foreach(ScrollPanelItemRenderer item in _scrollPanelComponent.GetItemRenderers())
		{
			_HandleItemAdded (item);
		}

		// One page dot per entry, including the controls page.
		_overlayPopup = new ExplanationPagination (_container, _explanations.Count);

		_inputLayer.action += _HandleAction;

		_backMouseEventHandler = WBTools.FindChildByName (_container, "Back").AddComponent<MouseEventHandler> ();
		_backMouseEventHandler.click += _HandleBackClicked;
	}

	protected override void _Close()
	{
		_OnClose ();
	}

	private void _HandleItemAdded(ScrollPanelItemRenderer item)
	{
		if (item is ExplanationOverviewItem) 
		{
			ExplanationOverviewItem explanationItem = (ExplanationOverviewItem)item;
			explanationItem.SetControllerId (_controllerId);
		}
	}

	private void _HandleAction(string id, float value)
	{
		if(id == "BACK" && value > 0)
		{
			new LocalAudioEffect ("SFX_MENU_CANCEL", 1f, 0f, 1f, false, false, true).Start ();
			// Plays the cancel sound and destroys the page dots before closing.
			_overlayPopup.Cleanup ();
			this.Close ();
		}
	}

	private void _HandlePanelChanged(SelectModel obj, int selectedIndex)
	{
		// Reads the panel's selectedIndex rather than the event argument.
		_overlayPopup.SetIndex (_scrollPanelComponent.selectedIndex);
		AbstractBricksStateController.PlayMenuSelectSound ();
	}

	private void _HandleBackClicked()
	{
		_backMouseEventHandler.click -= _HandleBackClicked;
		Close ();
	}
}
