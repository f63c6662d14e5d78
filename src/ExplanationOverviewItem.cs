/*
 * Wraps either a controls card or a game-mode card, chosen by the model id, and takes over the
 * wrapped card's skin so the scroll panel treats both kinds alike.
 */
using UnityEngine;
using TMPro;

public class ExplanationOverviewItem : ScrollPanelItemRenderer
{
	public const string CONTROLS_ITEM = "CONTROLS_ITEM";

	private ScrollPanelItemRenderer _actualItem;

	public ExplanationOverviewItem(SelectModel selectModelIn) : base(selectModelIn)
	{
		if (selectModelIn.id == CONTROLS_ITEM) 
		{
			_actualItem = new ExplanationOverviewControlsItem (selectModelIn);
		} 
		else 
		{
			_actualItem = new ExplanationOverviewGameModeItem (selectModelIn);
		}
		skin = _actualItem.skin;
	}

	public override void Cleanup ()
	{
		// Cleanup is forwarded to the wrapped card, not to the base class.
		_actualItem.Cleanup ();
	}

	public void SetControllerId(string controllerId)
	{
		if (_actualItem is ExplanationOverviewControlsItem) 
		{
			((ExplanationOverviewControlsItem)_actualItem).SetControllerId (controllerId);
		}
	}
}
