/*
 * Gives each popup a shared open and close lifecycle. The constructor instantiates a named prefab
 * under the "Popup UI" object. Open records cursor visibility, takes a fresh input layer and runs
 * _Open; Close restores the cursor and runs _Close. Opening fades the canvas group in and can then
 * slide the container up from -1080. Closing reverses that, then optionally cleans up and raises
 * close. Subclasses override _Open, _Close and _HandleInComplete and share the one _tweener slot.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class BasePopup : ICleanup
{
	private const float _FADE_TIME = 0.2f;
	private const float _MOVE_TIME = 0.33f;

	protected InputActionLayer _inputLayer;

	protected GameObject _container;

	/// <summary>
	/// Holds only the current step of the open or close chain; each step overwrites it, so killing
	/// it stops whichever callback is pending.
	/// </summary>
	protected Tweener _tweener;
	protected CanvasGroup _canvasGroup;
	private RectTransform _popupPosition;
	private bool _autoCleanup;
	private bool _useMoveInTween;

	private bool _cursorWasVisible;
	protected bool _showCursor = true;



	public event Action<BasePopup> close = delegate {};

	public GameObject skin { get; private set; }

	public BasePopup(string resourceName, bool useMoveInTween = true, bool autoCleanup = false)
	{
		skin = Singleton<ResourceManager>.instance.InstantiateByName(resourceName, Vector3.zero, GameObject.Find("Popup UI"));

		// Falls back to the skin itself so _container is never null when the prefab has no
		// "Container" child.
		_container = WBTools.FindChildByName(skin, "Container");
		if(_container == null)
		{
			_container = skin;
		}

		_canvasGroup = skin.GetComponent<CanvasGroup>();

		_useMoveInTween = useMoveInTween;

		_autoCleanup = autoCleanup;
	}

	public virtual void Cleanup()
	{
		if(skin != null)
		{
			UnityEngine.Object.Destroy(skin);
		}

		if(_inputLayer != null && Singleton<InputActionManager>.exists)
		{
			Singleton<InputActionManager>.instance.ClearInputLayer(_inputLayer);
		}

		_CleanupTweener();
	}

	protected void _CleanupTweener()
	{
		// Kill without completing means the pending OnComplete never fires, so an interrupted open
		// or close does not carry on its chain.
		if(_tweener != null && _tweener.IsActive())
		{
			_tweener.Kill();
		}
		_tweener = null;
	}

	public void Open()
	{
		_cursorWasVisible = Cursor.visible;
		if(_showCursor)
		{
			Cursor.visible = true;
		}

		_CreateInputLayer();

		_Open();
	}

	public void Close()
	{
		Cursor.visible = _cursorWasVisible;

		_Close();
	}

	protected virtual void _HandleOutComplete()
	{
		// Cleanup runs before the close event, so with autoCleanup the listeners get a popup whose
		// skin is already queued for destruction.
		if(_autoCleanup)
		{
			Cleanup();
		}

		_OnClose();
	}

	protected virtual void _HandleInComplete()
	{

	}

	private void _HandleFadeInComplete()
	{
		if(_useMoveInTween)
		{
			// SetUpdate(true) makes the tween ignore Time.timeScale, so it still runs when the
			// scale is 0.
			_tweener = _popupPosition.DOAnchorPos(Vector2.zero, _MOVE_TIME)
				.SetEase(Ease.OutBack).SetUpdate(true)
				.OnComplete(_HandleInComplete);
		}
		else
		{
			_HandleInComplete();
		}
	}

	private void _HandleMoveComplete()
	{
		_tweener = _canvasGroup.DOFade(0, _FADE_TIME).SetUpdate(true).OnComplete(_HandleOutComplete);
	}

	protected virtual void _CreateInputLayer()
	{
		if(_inputLayer != null)
		{
			Singleton<InputActionManager>.instance.ClearInputLayer(_inputLayer);
		}
		_inputLayer = Singleton<InputActionManager>.instance.GetNewInputLayer(1);
	}

	protected virtual void _Open()
	{
		_CleanupTweener();

		if(_useMoveInTween)
		{
			_canvasGroup.alpha = 0;
			_popupPosition = _container.GetComponent<RectTransform>();
			// The container starts 1080 below its resting point; _HandleFadeInComplete later
			// slides it to (0,0).
			_popupPosition.anchoredPosition = new Vector2(0, -1080);
		}

		_tweener = _canvasGroup.DOFade(1, _FADE_TIME).SetUpdate(true).OnComplete(_HandleFadeInComplete);
	}

	protected virtual void _Close()
	{
		_CleanupTweener();

		if(_useMoveInTween)
		{
			_tweener = _popupPosition.DOAnchorPos(new Vector2(0, -1080), _MOVE_TIME)
				.SetEase(Ease.InBack).SetUpdate(true)
				.OnComplete(_HandleMoveComplete);
		}
		else
		{
			_HandleMoveComplete();
		}
	}

	protected void _OnClose()
	{
		close(this);
	}

}
