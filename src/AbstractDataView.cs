/*
 * Base for HUD views that hold a data model and report when they finish showing or hiding.
 * Subclasses call _OnShowComplete or _OnHideComplete, which raise the showComplete or hideComplete
 * event. Update, Show and Hide do nothing by default. Cleanup throws unless a subclass overrides
 * it.
 */
using System;
using UnityEngine;

public abstract class AbstractDataView:ICleanup,IUpdatable
{
	protected IDataModel _model;
	//------------------------------------------------------------------------
	public event Action showComplete;
	public event Action hideComplete;
	//------------------------------------------------------------------------
	public AbstractDataView(IDataModel model)
	{
		_model = model;
	}

	//------------------------------------------------------------------------
	public virtual void Cleanup()
	{
		// Every concrete view has to override Cleanup, because AbstractHUD.Cleanup calls it on
		// each view.
		throw new Exception("Cleanup should be implemented in sub class");   
	}	
	//------------------------------------------------------------------------	
	public virtual void Update()
	{
	}
	//------------------------------------------------------------------------
	public virtual void Show(bool instant = false)
	{
	}
	//------------------------------------------------------------------------	
	public virtual void Hide(bool instant = false)
	{
	}
	//------------------------------------------------------------------------
	protected void _OnShowComplete()
	{
		// The check skips raising the event when it has no subscribers.
		if(showComplete != null)
		{
			showComplete();
		}
	}
	//------------------------------------------------------------------------
	protected void _OnHideComplete()
	{
		if(hideComplete != null)
		{
			hideComplete();
		}
	}
	//------------------------------------------------------------------------
}
