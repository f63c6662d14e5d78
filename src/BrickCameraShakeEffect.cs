using UnityEngine;

/// <summary>
/// Shakes the camera while a (large) brick falls: from Start until the brick first collides or is
/// removed. It completes at once, so it does not hold up the next effect.
/// </summary>
public class BrickCameraShakeEffect : AbstractEffect, IBrickInjectable, ICameraContainerInjectable, IUpdatable
{
	private static readonly Vector2 _STRENGTH = new Vector2(0.05f, 0.05f);

	private Brick _brick;
	private Transform _target;
	private Vector3 _origin;

	public BrickCameraShakeEffect() : base(true)
	{
	}

	public void SetBrick(Brick brick)
	{
		_brick = brick;
	}

	public void SetCameraContainer(GameObject cameraContainer)
	{
		_target = cameraContainer != null ? cameraContainer.transform : null;
	}

	public override AbstractEffect Clone()
	{
		return new BrickCameraShakeEffect();
	}

	public void Update()
	{
		if (_started && !_finished && _target != null)
		{
			_target.localPosition = _origin + new Vector3(Random.Range(-_STRENGTH.x, _STRENGTH.x), Random.Range(-_STRENGTH.y, _STRENGTH.y));
		}
	}

	protected override void _Start()
	{
		_OnComplete();
		if (_brick == null || _target == null)
		{
			_OnFinish();
			return;
		}
		_origin = _target.localPosition;
		_brick.collisionEnter += _HandleBrickCollisionEnter;
		_brick.remove += _HandleBrickRemoved;
	}

	protected override void _Cleanup()
	{
		_Stop();
	}

	private void _Stop()
	{
		if (_brick != null)
		{
			_brick.collisionEnter -= _HandleBrickCollisionEnter;
			_brick.remove -= _HandleBrickRemoved;
		}
		if (_started && !_finished)
		{
			if (_target != null)
			{
				_target.localPosition = _origin;
			}
			_OnFinish();
		}
	}

	private void _HandleBrickCollisionEnter(Brick brick, Collision2D collision)
	{
		_Stop();
	}

	private void _HandleBrickRemoved(WorldObject worldObject)
	{
		_Stop();
	}
}
