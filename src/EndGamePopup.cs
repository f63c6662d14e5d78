/*
 * Shows the end-of-game menu. The constructor records which of Next, Retry, Mode Select and Quit
 * are offered. _Open builds one menu entry per allowed option, sizes the content panel to fit them
 * and slides it up into place. Picking an entry raises the matching event once; the popup does not
 * close itself on a choice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class EndGamePopup : BasePopup
{
	public event Action retry = delegate {};
	public event Action next = delegate {};
	public event Action quit = delegate {};
	public event Action modeSelect = delegate {};

	private const int _ITEM_SPACING = 60;
	private const int _ITEM_MARGIN = 70;
	private const string NEXT = "NEXT";
	private const string RETRY = "RETRY";
	private const string QUIT = "QUIT";
	private const string MODE_SELECT = "MODE_SELECT";

	/// <summary>
	/// The label ids are public and read in _Open, so they can be changed after construction and
	/// before Open.
	/// </summary>
	public string nextLabel = "END_GAME_POPUP_NEXT";
	public string retryLabel = "END_GAME_POPUP_RETRY";
	public string quitLabel = "END_GAME_POPUP_QUIT_SINGLE_PLAYER";
	public string modeSelectLabel = "END_GAME_POPUP_MODE_SELECT";

	private ListSelectComponent _listSelect;
	private EffectRunner _effectRunner;
	private bool _allowNext;
	private bool _allowRetry;
	private bool _allowQuit;
	private bool _allowModeSelect;

	private GameObject _content;
	private Tweener _moveInTween;
	/// <summary>
	/// Handed to ListSelectComponent; it is null when not given.
	/// </summary>
	private string[] _controllerIds;


	public EndGamePopup(string[] controllerIds = null, bool allowNext = true, bool allowRetry = true, bool allowQuit = true, bool allowModeSelect = false) : base("END_GAME_POPUP")
	{
		_effectRunner = new EffectRunner();

		_allowNext = allowNext;
		_allowRetry = allowRetry;
		_allowQuit = allowQuit;
		_allowModeSelect = allowModeSelect;
		_controllerIds = controllerIds;
	}

    public override void Cleanup()
    {
        // The slide-in has its own tweener, separate from the base _tweener, so it is killed here.
        if(_moveInTween != null && _moveInTween.IsActive())
        {
            _moveInTween.Kill();
        }
        _moveInTween = null;

        if(_listSelect != null)
        {
            _listSelect.Cleanup();
            _listSelect.select -= _HandleMenuItemSelected;
            _listSelect = null;
        }

        if(_effectRunner != null)
        {
            _effectRunner.Cleanup();
            _effectRunner = null;
        }

        base.Cleanup();
    }

    /// <summary>
    /// Does not call base._Open, so the base canvas fade and container slide are not run; only the
    /// content panel slides in.
    /// </summary>
    protected override void _Open()
	{
		// Entry order is fixed as Next, Retry, Mode Select, Quit, each only if allowed.
		List<SelectModel> models = new List<SelectModel>();

		int count = 0;
		
		if(_allowNext)
		{
			count += 1;
			models.Add(new MenuItemSelectModel(NEXT, nextLabel, null));
		}
		if(_allowRetry)
		{
			count += 1;
			models.Add(new MenuItemSelectModel(RETRY, retryLabel, null));
		}
		if(_allowModeSelect)
		{
			count += 1;
			models.Add(new MenuItemSelectModel(MODE_SELECT, modeSelectLabel, null));
		}
		if(_allowQuit)
		{
			count += 1;
			models.Add(new MenuItemSelectModel(QUIT, quitLabel, null));
		}

		// Each entry adds 60 and the margin adds 70: three entries give 3*60+70 = 250, and none
		// gives 70.
		var borderHeight = count * _ITEM_SPACING + _ITEM_MARGIN;

		_content = WBTools.FindChildByName(_container, "Content");

		RectTransform contentRect = _content.GetComponent<RectTransform>();
		Vector2 contentSize = contentRect.sizeDelta;
		contentSize.y = borderHeight;
		contentRect.sizeDelta = contentSize;

		// _ITEM_SPACING is passed to the list as well, so the row spacing matches the height
		// computed above.
		_listSelect = new ListSelectComponent(models, WBTools.FindChildByName(_content, "MenuContainer"), new Vector3(0, 0), typeof(WinGameMenuItemRenderer), true, 13, _ITEM_SPACING, 260, _controllerIds);
		_listSelect.select += _HandleMenuItemSelected;

		var savedPosition = contentRect.anchoredPosition;

		// The panel starts below its saved position by its own height plus INVISIBLE_HEIGHT_BORDER
		// and eases back over 0.25 s. Without SetUpdate this tween follows Time.timeScale.
		contentRect.anchoredPosition = savedPosition + new Vector2(0, -borderHeight -GamePositionHelper.INVISIBLE_HEIGHT_BORDER);
		_moveInTween = contentRect.DOAnchorPos(savedPosition, .25f).SetEase(Ease.OutQuad);
	}

    private void _OnRetry()
    {
        retry();
    }

    private void _OnNext()
    {
        next();
    }

    private void _OnQuit()
    {
    	quit();
    }

    private void _OnModeSelect()
    {
    	modeSelect();
    }

    private void _HandleMenuItemSelected(SelectModel selectModel, string controllerId)
    {
    	// Removing the handler first means only the first selection raises an event.
    	_listSelect.select -= _HandleMenuItemSelected;
    	if(selectModel.id == RETRY)
    	{
    		_OnRetry();
    	}
    	if(selectModel.id == NEXT)
    	{
    		_OnNext();
    	}
    	if(selectModel.id == QUIT)
    	{
    		_OnQuit();
    	}
    	if(selectModel.id == MODE_SELECT)
    	{
    		_OnModeSelect();
    	}
    }

}
