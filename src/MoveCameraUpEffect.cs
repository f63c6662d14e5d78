using DG.Tweening;

/// <summary>
/// Slides a camera up over time until the bottom of its view is at height, keeping its span. With
/// waitForMove the effect completes when the camera arrives; otherwise at once, so several cameras
/// can move together.
/// </summary>
public class MoveCameraUpEffect : AbstractEffect
{
	protected ZoomableCamera _zoomableCamera;
	protected bool _waitForMove;
	protected float _time;
	private float _height;
	private Tweener _tweener;

	public MoveCameraUpEffect(ZoomableCamera zoomableCamera, float height, bool waitForMove, float time) : base()
	{
		_zoomableCamera = zoomableCamera;
		_height = height;
		_waitForMove = waitForMove;
		_time = time;
	}

	public override AbstractEffect Clone()
	{
		return new MoveCameraUpEffect(_zoomableCamera, _height, _waitForMove, _time);
	}

	protected override void _Start()
	{
		_MoveTo(_height);
	}

	protected void _MoveTo(float bottom)
	{
		float span = _zoomableCamera.top - _zoomableCamera.bottom;
		_tweener = DOTween.To(() => _zoomableCamera.bottom, x => _zoomableCamera.SetVerticalBounds(x + span, x), bottom, _time)
			.SetEase(Ease.InOutQuad)
			.OnComplete(_HandleMoveComplete);

		if (!_waitForMove)
		{
			_OnComplete();
		}
	}

	protected override void _Cleanup()
	{
		if (_tweener != null && _tweener.IsActive())
		{
			_tweener.Kill();
		}
		_tweener = null;
	}

	private void _HandleMoveComplete()
	{
		_tweener = null;
		if (!_completed)
		{
			_OnComplete();
		}
		_OnFinish();
	}
}
