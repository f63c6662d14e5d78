/*
 * Shows a scrolling credits roll. _Open reads a JSON list of entries, creates a title or name text
 * item for each string, and stacks them downward while summing their heights; it ends with one
 * closing item. The base fade-in then calls _HandleInComplete, which starts listening for input
 * and scrolls the content up over 60 seconds. During the scroll only items near the visible band
 * stay active. The popup closes when the roll ends, on any button press, or on a click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using DG.Tweening;

public class CreditsPopup : BasePopup {
	private const float _SPEEDY_SCROLL_SPEED = 10;
	private const int _TITLE_NAME_SPACING = 10;
	private const int _ITEM_SPACING = 50;
	private const int _SCROLL_MARGIN = 100;

	private Tweener _creditRollTweener;
	private float _scrollAmount;
	private List<RectTransform> _rects;
	private RectTransform _contentRect;

	private MouseEventHandler _mouseEventHandler;

	/// <summary>
	/// Passing false skips the slide, so opening is a plain fade.
	/// </summary>
	public CreditsPopup() : base("CREDITS_POPUP", false)
	{	
	}

	public override void Cleanup()
	{
		if(_inputLayer != null)
		{
			_inputLayer.action -= _HandleAction;
		}

		if(_mouseEventHandler != null)
		{
			_mouseEventHandler.click -= _HandleClicked;
		}

		if(_creditRollTweener != null && _creditRollTweener.IsActive())
		{
			_creditRollTweener.Kill();
		}
		_creditRollTweener = null;

		base.Cleanup();
	}

	protected override void _Open()
	{
		// Clicks are accepted from the start, even during the fade-in.
		_mouseEventHandler = _container.AddComponent<MouseEventHandler>();
		_mouseEventHandler.click += _HandleClicked;

		_CleanupTweener();

		_rects = new List<RectTransform>();

		TextAsset json = (TextAsset)Singleton<ResourceManager>.instance.GetRawByName("CREDITS_CONTENT");
		var dict = (ArrayList)MiniJSON.jsonDecode(json.text);
		GameObject bottomPoint = WBTools.FindChildByName(skin, "Content/Bottom");
		RectTransform newItemTransform = null;

		var languageManager = Singleton<LanguageManager>.instance;

		float height = 0;

		foreach(Hashtable entryData in dict)
		{
			ArrayList titles = entryData["titles"] as ArrayList;
			ArrayList names = entryData["names"] as ArrayList;

			ArrayList topList = titles;
			ArrayList bottomList = names;
			// A true nameFirst flag puts the names on top. The top list still gets the title
			// prefab and the bottom list the name prefab.
			if(entryData.ContainsKey("nameFirst") && Convert.ToBoolean(entryData["nameFirst"]))
			{
				topList = names;
				bottomList = titles;
			}

			foreach(string title in topList)
			{
				string titleString = title;

				GameObject titleItem = Singleton<ResourceManager>.instance.InstantiateByName("CREDITS_POPUP_TITLE", Vector3.zero, bottomPoint);
				// Strings that are language ids are translated; any other string is shown as
				// written.
				titleItem.GetComponent<TextMeshProUGUI>().text = languageManager.HasId(titleString) ? languageManager.GetById(titleString) : titleString;

				// Items start inactive; _HandleCreditsUpdate turns them on as they scroll near the
				// view.
				titleItem.SetActive(false);

				newItemTransform = titleItem.GetComponent<RectTransform>();

				newItemTransform.anchoredPosition = new Vector2(0, -height);
				_rects.Add(newItemTransform);
				// height is the running offset down from bottomPoint. For example, a 40-tall title
				// and two 30-tall names sit at 0, -50 and -80, and the entry ends at 110 + 50 =
				// 160.
				height += newItemTransform.sizeDelta.y;

				height += _TITLE_NAME_SPACING;
			}

			foreach(string name in bottomList)
			{
				string nameString = name;

				GameObject nameItem = Singleton<ResourceManager>.instance.InstantiateByName("CREDITS_POPUP_NAME", Vector3.zero, bottomPoint);
				nameItem.GetComponent<TextMeshProUGUI>().text = languageManager.HasId(nameString) ? languageManager.GetById(nameString) : nameString;

				nameItem.SetActive(false);

				newItemTransform = nameItem.GetComponent<RectTransform>();
				
				newItemTransform.anchoredPosition = new Vector2(0, -height);
				_rects.Add(newItemTransform);
				height += newItemTransform.sizeDelta.y;
			}

			height += _ITEM_SPACING;
		}

		// This closing item is not added to _rects, so the visibility pass never hides it.
		GameObject dranoTro = Singleton<ResourceManager>.instance.InstantiateByName("CREDITS_POPUP_DRANOTRO", Vector3.zero, bottomPoint);

		newItemTransform = dranoTro.GetComponent<RectTransform>();
		
		newItemTransform.anchoredPosition = new Vector2(0, -height);
		height += newItemTransform.sizeDelta.y;

		height += _ITEM_SPACING;

		_scrollAmount = height + 1080;

		base._Open();
	}

	private void _RollCredits()
	{
		GameObject targetItem = WBTools.FindChildByName(_container, "Content");

		_contentRect = targetItem.GetComponent<RectTransform>();
		Vector2 targetAmount = _contentRect.anchoredPosition + new Vector2(0, _scrollAmount);
		
		// Runs linearly for 60 s after a 0.5 s delay, in the fixed-update loop and independent of
		// Time.timeScale. Finishing calls Close, and every update refreshes which items are
		// visible.
		_creditRollTweener = _contentRect.DOAnchorPos(targetAmount, 60).SetDelay(.5f).SetEase(Ease.Linear).OnComplete(Close).SetUpdate(UpdateType.Fixed, true).OnUpdate(_HandleCreditsUpdate);
	}

	private void _HandleCreditsUpdate()
	{
		var yPosition = _contentRect.anchoredPosition.y;
		foreach(var item in _rects)
		{
			var itemY = -item.anchoredPosition.y;
			// An item is active when its offset below the top lies between yPosition - 1180 and
			// yPosition. For example, at yPosition 500 an item at offset 300 is on and one at 2000
			// is off.
			item.gameObject.SetActive(itemY >= yPosition - 1080 - _SCROLL_MARGIN && itemY <= yPosition);
		}
	}

	protected override void _HandleInComplete()
	{
		// Input is subscribed before the roll starts; the handler depends on _creditRollTweener,
		// which _RollCredits assigns right after.
		_inputLayer.action += _HandleAction;

		_RollCredits();
	}

	private void _HandleAction(string id, float val)
	{
		if(id == InputActionCatalog.DOWN)
		{
			// Holding down sets the roll's time scale to 10 and holding up sets it to -10;
			// releasing either returns it to 1.
			_creditRollTweener.timeScale = val > 0 ? _SPEEDY_SCROLL_SPEED : 1;
		}
		else if(id == InputActionCatalog.UP)
		{
			_creditRollTweener.timeScale = val > 0 ? -_SPEEDY_SCROLL_SPEED : 1;
		}
		else if(id == InputActionCatalog.ANY_BUTTON)
		{
			if(val > 0)
			{
				Close();
			}
		}
	}

	private void _HandleClicked()
	{
		_mouseEventHandler.click -= _HandleClicked;
		Close();
	}
}
