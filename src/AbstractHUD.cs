/*
 * Builds a HUD from a prefab named by resourceName, placed under "UI HUD/Container" and anchored
 * to a normalized rect. Subclasses fill it with data views through _AddView. Update, Show, Hide,
 * Cleanup and SetBrickPack pass through to those views in the order they were added. Show and Hide
 * subscribe to each view's completion event. The first view to report completion unsubscribes
 * every view and raises the HUD's own event, so that event fires once, when the first view
 * finishes rather than the last.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractHUD : ICleanup, IUpdatable, IInjectable, IBrickPackInjectable
{
	//------------------------------------------------------------------------	
	protected GameModel 				_gameModel;
	private   GameObject				_skin;
	private   List<AbstractDataView> 	_views = new List<AbstractDataView>();
	//------------------------------------------------------------------------
	public event System.Action showComplete;
	public event System.Action hideComplete;
	//------------------------------------------------------------------------
	public AbstractHUD(string resourceName, GameModel gameModel, Rect viewRect)
	{
		_gameModel = gameModel;

		_skin = Singleton<ResourceManager>.instance.InstantiateByName(resourceName, Vector3.zero, GameObject.Find("UI HUD/Container"), Quaternion.identity);
		_skin.transform.localScale = new Vector3 (1, 1, 1);

		RectTransform rectTransform = _skin.GetComponent<RectTransform>();
		// viewRect is read as normalized anchors. For example, Rect(0, 0, 0.5, 1) gives anchorMin
		// (0,0) and anchorMax (0.5,1), which pins the skin to the left half of its parent.
		rectTransform.anchorMin = new Vector2 (viewRect.xMin, viewRect.yMin);
		rectTransform.anchorMax = new Vector2 (viewRect.xMax, viewRect.yMax);
	}
	//------------------------------------------------------------------------
	public GameObject skin
	{
		get { return _skin; }
	}
	//------------------------------------------------------------------------
	public virtual void Cleanup()
	{
		// Handlers are removed before each view cleans up, so a completion after this point no
		// longer reaches the HUD.
		foreach(AbstractDataView view in _views)
		{
			view.showComplete -= _HandleShowComplete;
			view.hideComplete -= _HandleHideComplete;
			
			view.Cleanup();
		}
	}
	//------------------------------------------------------------------------
	public void Update()
	{
		if(_views != null)
		{
			foreach(AbstractDataView view in _views)
			{
				view.Update();
			}
		}
	}
	//------------------------------------------------------------------------
	public T GetView<T>() where T : AbstractDataView
	{
		// Returns the first view whose runtime type is T or derives from T, or null if none
		// matches.
		foreach (AbstractDataView view in _views) 
		{
			if (view is T) 
			{
				return (T) view;
			}
		}
		return null;
	}

	//------------------------------------------------------------------------
	public void Show(bool instant = false)
	{
		foreach (AbstractDataView view in _views) 
		{
			// The handler is added before Show, so an instant show that completes at once is still seen.
			view.showComplete += _HandleShowComplete;
		}
		foreach (AbstractDataView view in _views) 
		{
			view.Show(instant);
		}
	}
	
	//------------------------------------------------------------------------
	public void Hide(bool instant = false)
	{
		foreach (AbstractDataView view in _views) 
		{
			view.Hide(instant);
			view.hideComplete += _HandleHideComplete;
		}
	}
	
	//------------------------------------------------------------------------
	public void SetBrickPack (string brickPack)
	{
		foreach (AbstractDataView view in _views) 
		{
			// Only NextBrickView entries take a brick pack. Every other view is skipped.
			if (view is NextBrickView) 
			{
				((NextBrickView)view).SetBrickPack (brickPack);
			}
		}
	}

	//------------------------------------------------------------------------	
	protected AbstractDataView _AddView(AbstractDataView view)
	{
		// The view is returned so callers can keep it. The order in which views are added is the
		// order they are updated, shown and hidden.
		_views.Add(view);
		return view;
	}

	//------------------------------------------------------------------------	
	protected GameObject _GetSubSkin(string id)
	{
		// A missing child throws at once instead of returning null, which stops a misnamed element
		// from failing later.
		GameObject subSkin = WBTools.FindChildByName(_skin, id);

		if(subSkin == null)
		{
			throw new System.Exception("HUD skin doesn't contain element with id: "+id);
		}

		return subSkin;
	}
	//------------------------------------------------------------------------
	private void _OnShowComplete()
	{
		if(showComplete != null)
		{
			showComplete();
		}
	}
	
	//------------------------------------------------------------------------
	private void _OnHideComplete()
	{
		if(hideComplete != null)
		{
			hideComplete();
		}
	}

	//------------------------------------------------------------------------
	private void _HandleShowComplete()
	{
		// Unsubscribing from all views means the completions of the remaining views do not raise
		// showComplete again.
		foreach(AbstractDataView view in _views)
		{
			view.showComplete -= _HandleShowComplete;
		}
		
		_OnShowComplete();
	}
	
	//------------------------------------------------------------------------
	private void _HandleHideComplete()
	{
		foreach(AbstractDataView view in _views)
		{
			view.hideComplete -= _HandleHideComplete;
		}
		
		_OnHideComplete();
	}
	//------------------------------------------------------------------------
}
