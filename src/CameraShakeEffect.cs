/*
 * When started, the effect records the target's local position. Each frame it offsets that
 * position by a random amount scaled by the time left. It restores the recorded position when time
 * runs out or when it is cleaned up early. With no target or a non-positive duration it finishes
 * at once.
 */
using UnityEngine;

/// <summary>
/// Shakes the board's camera container by up to strength (x, y), fading out over duration, then
/// puts it back and ends.
/// </summary>
public class CameraShakeEffect : AbstractEffect, ICameraContainerInjectable, IUpdatable
{
	protected Vector2 _strength;
	protected float _duration;

	private Transform _target;
	private Vector3 _origin;
	private float _time;

	public CameraShakeEffect(Vector2 strength, float duration) : base()
	{
		_strength = strength;
		_duration = duration;
	}

	public void SetCameraContainer(GameObject cameraContainer)
	{
		_SetTarget(cameraContainer);
	}

	public override AbstractEffect Clone()
	{
		return new CameraShakeEffect(_strength, _duration);
	}

	public void Update()
	{
		if (!_started || _finished)
		{
			return;
		}

		_time += Time.deltaTime;
		if (_time >= _duration)
		{
			_Stop();
			return;
		}

		// The scale falls linearly from 1 to 0. With a duration of 0.5, offsets at 0.25 s reach at
		// most half of strength on each axis.
		float amount = 1f - _time / _duration;
		_target.localPosition = _origin + new Vector3(
			Random.Range(-_strength.x, _strength.x) * amount,
			Random.Range(-_strength.y, _strength.y) * amount);
	}

	protected void _SetTarget(GameObject target)
	{
		_target = target != null ? target.transform : null;
	}

	protected override void _Start()
	{
		if (_target == null || _duration <= 0f)
		{
			_CompleteAndFinish();
			return;
		}
		_origin = _target.localPosition;
	}

	protected override void _Cleanup()
	{
		if (_started && !_finished)
		{
			_Stop();
		}
	}

	private void _Stop()
	{
		if (_target != null)
		{
			_target.localPosition = _origin;
		}
		_CompleteAndFinish();
	}
}
