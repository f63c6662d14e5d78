/*
 * Slides a UI skin in and out of view for a HUD element that is bound to a data model. Show and
 * Hide either set the skin's anchoredPosition at once or tween it there with DOTween over 0.5
 * seconds. When a tween finishes, the base class raises showComplete or hideComplete. Only one
 * tween is held at a time: a new move or Cleanup kills the old one first. Width and height read
 * and write the skin's RectTransform sizeDelta.
 */
using UnityEngine;
using DG.Tweening;

public abstract class AbstractDataModelView<T> : AbstractDataView where T : System.IComparable, System.IConvertible
{
	protected GameObject _skin;
	protected RectTransform _transform;

	public Vector2 showPosition = Vector2.zero;
	public Vector2 hidePosition = Vector2.zero;

	/// <summary>
	/// Holds the running show or hide tween so a later move or Cleanup can kill it. It is null when
	/// no tween is held.
	/// </summary>
	private Tweener _transformTween = null;

	//------------------------------------------------------------------------
	public AbstractDataModelView(IDataModel model, GameObject skin):base(model)
	{
		_model = model;
		_skin  = skin;
		_transform = _skin.GetComponent<RectTransform>();
	}

	/// <summary>
	/// Reads and writes sizeDelta.x. This equals the on-screen width only when the left and right
	/// anchors coincide.
	/// </summary>
	public float width
	{
	    get {
			return _GetWidth();
		}
		set {
			_SetWidth(value);
		}
	}
	
	public float height
	{
	    get {
			return _GetHeight();
		}
		set {
			_SetHeight(value);
		}
	}
	//------------------------------------------------------------------------
	public override void Cleanup()
	{
		_CleanupTransformTween();
	}

	//------------------------------------------------------------------------
	private void _CleanupTransformTween()
	{
		// Kill is called only on a tween DOTween still tracks. The reference is cleared in both
		// cases, so calling this twice does nothing more.
		if(_transformTween != null && _transformTween.IsActive())
		{
			_transformTween.Kill();
		}
		_transformTween = null;
	}
	//------------------------------------------------------------------------
	public override void Show(bool instant = false)
	{	
		// An instant move sets the position directly and raises no completion event.
		if(instant)
		{
			_transform.anchoredPosition = showPosition;
		}
		else
		{
			// Killing the earlier tween stops two tweens driving anchoredPosition together, and
			// stops a stale OnComplete from firing.
			_CleanupTransformTween();
			_transformTween = _transform.DOAnchorPos(showPosition, 0.5f).OnComplete(_HandleShowComplete);	
		}
	}
	//------------------------------------------------------------------------
	public override void Hide(bool instant = false)
	{
		Vector2 extendedHidePosition = hidePosition;

		// The target is pushed a further border away from the show side. With show y 0 and hide y
		// 150 it moves to 150 plus the border. If hide y is not above show y, including when they
		// are equal, it moves below by the border instead.
		if(extendedHidePosition.y > showPosition.y)
		{
			extendedHidePosition.y += GamePositionHelper.INVISIBLE_HEIGHT_BORDER;
		}
		else
		{
			extendedHidePosition.y -= GamePositionHelper.INVISIBLE_HEIGHT_BORDER;
		}

		if(instant)
		{
			_transform.anchoredPosition = extendedHidePosition;
		}
		else
		{
			_CleanupTransformTween();
			_transformTween = _transform.DOAnchorPos(extendedHidePosition, 0.5f).OnComplete(_HandleHideComplete);			
		}
	}
	//------------------------------------------------------------------------
	protected virtual void _UpdateView()
	{
		// A subclass that relies on _UpdateView must override it, because the base version throws.
		throw new System.Exception("_UpdateView should be implemented in sub class");   
	}
	//------------------------------------------------------------------------
		private float _GetWidth()
		{
			return _skin.GetComponent<RectTransform>().sizeDelta.x;
		}

		private void _SetWidth(float value)
		{
			RectTransform child = _skin.GetComponent<RectTransform>();
			Vector2 delta = child.sizeDelta;
			delta.x = value;
			child.sizeDelta = delta;
		}

		private float _GetHeight()
		{
			return _skin.GetComponent<RectTransform>().sizeDelta.y;
		}

		private void _SetHeight(float value)
		{
			RectTransform child = _skin.GetComponent<RectTransform>();
			Vector2 delta = child.sizeDelta;
			delta.y = value;
			child.sizeDelta = delta;
		}
	//------------------------------------------------------------------------
	private void _HandleShowComplete()
	{
		_OnShowComplete();
	}	
	//------------------------------------------------------------------------
	private void _HandleHideComplete()
	{
		_OnHideComplete();
	}	
	//------------------------------------------------------------------------
}
