using System;
using UnityEngine;

/// <summary>
/// Turns a player's (or AI's) inputs into the falling brick's movement: one-unit steps sideways
/// (repeating while held), small nudges, quarter turns, and a fall speed from the drop speed model
/// that a pushed-down input raises up to maxBrickDropSpeed. The brick's BrickMovementController
/// carries the movement out.
/// </summary>
public class BrickControl
{
	private const float _DEFAULT_MAX_DROP_SPEED = 25f;
	/// <summary>
	/// Seconds a held sideways input waits after a step before the next one.
	/// </summary>
	private const float _REPEAT_DELAY = 0.12f;
	private const float _NUDGE_AMOUNT = 0.25f;
	private const float _POSITION_TOLERANCE = 0.02f;

	public event Action<Brick, float> rotated;
	public event Action<Brick> nudge;
	public event Action<float> movedHorizontal;
	public event Action<float> moveDown;

	public bool allowRotate = true;
	/// <summary>
	/// The fall speed is the drop speed model's value kept between these two; both are reset for
	/// every new brick, so brick modifiers change them for their own brick only.
	/// </summary>
	public float minBrickSpeed;
	public float maxBrickSpeed;
	public float maxBrickDropSpeed;

	private DataModelFloat _dropSpeedModel;
	private float _moveLimit;
	private bool _nudgeSnap;

	private Brick _brick;
	private float _targetX;
	private bool _moving;
	private float _moveDirection;
	private float _horizontalInput;
	private float _repeatTimer;
	private float _rotateInput;
	private float _rotateAmount;
	private bool _rotating;
	private float _moveDownValue;

	public BrickControl(DataModelFloat dropSpeedModel, float moveLimit, bool nudgeSnap)
	{
		_dropSpeedModel = dropSpeedModel;
		_moveLimit = moveLimit;
		_nudgeSnap = nudgeSnap;
		_ResetSpeeds();
	}

	public bool paused { get; private set; }

	public void SetBrickHorizontalMoveLimit(float moveLimit)
	{
		_moveLimit = moveLimit;
	}

	/// <summary>
	/// Takes over a new falling brick; the held down input carries over, the sideways one does not.
	/// </summary>
	public void SetBrick(Brick brick)
	{
		_ReleaseBrick();

		_brick = brick;
		_moving = false;
		_rotating = false;
		_repeatTimer = 0f;
		_ResetSpeeds();

		if (_brick != null)
		{
			_targetX = _brick.x;
			_brick.brickRotated += _HandleBrickRotated;
			_brick.paused = paused;
		}
	}

	public void Update()
	{
		if (!_HasControllableBrick())
		{
			return;
		}

		BrickMovementController movementController = _brick.brickMovementController;

		if (paused)
		{
			movementController.Stop();
			return;
		}

		if (_moving && Mathf.Abs(_brick.x - _targetX) <= _POSITION_TOLERANCE)
		{
			_moving = false;
			_repeatTimer = _REPEAT_DELAY;
			_OnMovedHorizontal(_moveDirection);
		}

		if (!_moving && _horizontalInput != 0f)
		{
			_repeatTimer -= Time.deltaTime;
			if (_repeatTimer <= 0f)
			{
				_Step(Mathf.Sign(_horizontalInput));
			}
		}

		movementController.Move(_targetX, _GetFallSpeed());
	}

	/// <summary>
	/// A new press steps at once; holding repeats the step, releasing (0) stops the repeat.
	/// </summary>
	public void MoveHorizontal(float value)
	{
		bool pressed = value != 0f && (Mathf.Sign(value) != Mathf.Sign(_horizontalInput) || _horizontalInput == 0f);
		_horizontalInput = value;

		if (pressed && !paused && _HasControllableBrick())
		{
			_Step(Mathf.Sign(value));
		}
	}

	/// <summary>
	/// Shifts the brick by a quarter unit; with nudge snap the next step goes back to whole units.
	/// </summary>
	public void NudgeHorizontal(float value)
	{
		if (value == 0f || paused || !_HasControllableBrick())
		{
			return;
		}

		float target = _targetX + Mathf.Sign(value) * _NUDGE_AMOUNT;
		if (Mathf.Abs(target) > _moveLimit)
		{
			return;
		}

		_targetX = target;
		if (nudge != null)
		{
			nudge(_brick);
		}
	}

	/// <summary>
	/// A value above 0 drops the brick faster; 0 gives the normal speed back.
	/// </summary>
	public void MoveDown(float value)
	{
		_moveDownValue = value;
		if (moveDown != null)
		{
			moveDown(value);
		}
	}

	/// <summary>
	/// A positive value turns the brick a quarter to the left, a negative one to the right, once per
	/// press.
	/// </summary>
	public void Rotate(float value)
	{
		bool pressed = value != 0f && _rotateInput == 0f;
		_rotateInput = value;

		if (pressed && allowRotate && !paused && !_rotating && _HasControllableBrick())
		{
			_rotateAmount = Mathf.Sign(value) * 90f;
			_rotating = _brick.brickMovementController.Rotate(_rotateAmount);
		}
	}

	public void Pause()
	{
		paused = true;
		if (_brick != null)
		{
			_brick.paused = true;
		}
	}

	/// <summary>
	/// With resumeBrick false the current brick stays paused.
	/// </summary>
	public void Resume(bool resumeBrick = true)
	{
		paused = false;
		if (resumeBrick && _brick != null)
		{
			_brick.paused = false;
		}
	}

	private bool _HasControllableBrick()
	{
		return _brick != null && _brick.hasGameObject && !_brick.physical && _brick.brickMovementController != null;
	}

	private void _Step(float direction)
	{
		float target = (_nudgeSnap ? Mathf.Round(_targetX) : _targetX) + direction;
		if (Mathf.Abs(target) > _moveLimit)
		{
			return;
		}

		_targetX = target;
		_moveDirection = direction;
		_moving = true;
	}

	private float _GetFallSpeed()
	{
		float speed = Mathf.Min(Mathf.Max(_dropSpeedModel.value, minBrickSpeed), maxBrickSpeed);
		if (_moveDownValue > 0f)
		{
			speed = Mathf.Max(speed, maxBrickDropSpeed * Mathf.Min(_moveDownValue, 1f));
		}
		return speed;
	}

	private void _ResetSpeeds()
	{
		minBrickSpeed = 0f;
		maxBrickSpeed = float.MaxValue;
		maxBrickDropSpeed = _DEFAULT_MAX_DROP_SPEED;
	}

	private void _ReleaseBrick()
	{
		if (_brick != null)
		{
			_brick.brickRotated -= _HandleBrickRotated;
		}
	}

	private void _OnMovedHorizontal(float direction)
	{
		if (movedHorizontal != null)
		{
			movedHorizontal(direction);
		}
	}

	private void _HandleBrickRotated()
	{
		_rotating = false;
		if (rotated != null)
		{
			rotated(_brick, _rotateAmount);
		}
	}
}
