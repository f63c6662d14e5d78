using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a falling brick until it lands: its body falls at the speed BrickControl asks for, slides
/// to the asked x and turns in quarter turns. A turn is only made when the brick's rotated trigger
/// copies (BrickHelper.GetTriggers, kept beside the brick in the game world) overlap nothing on the
/// way. Brick.MakePhysical removes this component.
/// </summary>
public class BrickMovementController : MonoBehaviour
{
	private const float _HORIZONTAL_SPEED = 15f;
	private const float _ROTATION_SPEED = 720f;
	private const string _TRIGGERS_LEFT = "TriggersRotateLeft";
	private const string _TRIGGERS_RIGHT = "TriggersRotateRight";

	public event Action brickRotated;

	public Collider2D[] colliders;
	public Brick brick;
	/// <summary>
	/// The brick's own collision handler; handed over by Brick when the brick is set up.
	/// </summary>
	public CollisionHandler brickCollisionHandler;

	private Rigidbody2D _body;
	private GameObject _triggers;
	private string _triggersResourceId;
	private float _targetX;
	private bool _hasTarget;
	private float _fallSpeed;
	private float _rotationLeft;
	private Dictionary<BoxCollider2D, Vector2> _colliderSizes;

	/// <summary>
	/// Readies a brick prefab: a body without gravity that this component drives, and the
	/// collision handler the brick listens to.
	/// </summary>
	public void Init()
	{
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		if (body == null)
		{
			body = gameObject.AddComponent<Rigidbody2D>();
		}
		body.bodyType = RigidbodyType2D.Dynamic;
		body.gravityScale = 0f;

		if (GetComponent<CollisionHandler>() == null)
		{
			gameObject.AddComponent<CollisionHandler>();
		}
	}

	/// <summary>
	/// targetX is in the brick's game world space, fallSpeed in units per second.
	/// </summary>
	public void Move(float targetX, float fallSpeed)
	{
		_targetX = targetX;
		_hasTarget = true;
		_fallSpeed = fallSpeed;
	}

	public void Stop()
	{
		_fallSpeed = 0f;
		_hasTarget = false;
		if (_GetBody() != null)
		{
			_body.velocity = Vector2.zero;
		}
	}

	/// <summary>
	/// Starts a turn of degrees (positive is to the left) when the way is free; returns whether it
	/// started. brickRotated is raised once the turn is done.
	/// </summary>
	public bool Rotate(float degrees)
	{
		if (_rotationLeft != 0f || degrees == 0f)
		{
			return false;
		}

		if (_triggers != null)
		{
			GameObject container = WBTools.FindChildByName(_triggers, degrees > 0 ? _TRIGGERS_LEFT : _TRIGGERS_RIGHT);
			if (container != null)
			{
				foreach (CombinedTrigger combinedTrigger in container.GetComponentsInChildren<CombinedTrigger>())
				{
					if (combinedTrigger.colliding)
					{
						return false;
					}
				}
			}
		}

		_rotationLeft = degrees;
		return true;
	}

	/// <summary>
	/// Takes the brick's rotated trigger copies out of the pool and puts them beside the brick in
	/// its game world, so they test the tower without being part of the brick's body.
	/// </summary>
	public void SeperateTriggers()
	{
		if (_triggers != null || brick == null)
		{
			return;
		}

		_triggers = BrickHelper.GetTriggers(brick.resourceId);
		if (_triggers == null)
		{
			return;
		}

		_triggersResourceId = brick.resourceId;
		_triggers.transform.SetParent(brick.gameWorldTransform, true);
		_triggers.SetActive(true);
		WBTools.SetLayerRecursively(_triggers, gameObject.layer, WBTools.LayerType.ANY);

		List<Collider2D> ownColliders = colliders != null ? new List<Collider2D>(colliders) : new List<Collider2D>();
		foreach (CombinedTrigger combinedTrigger in _triggers.GetComponentsInChildren<CombinedTrigger>())
		{
			combinedTrigger.ResetTriggers();
			combinedTrigger.excludedColliders = ownColliders;
		}

		_UpdateTriggers();
	}

	/// <summary>
	/// Shrinks every box collider by amount on each side, from its original size.
	/// </summary>
	public void SetColliderSizeShrinkAmount(float amount)
	{
		if (colliders == null)
		{
			return;
		}

		foreach (Collider2D collider in colliders)
		{
			BoxCollider2D box = collider as BoxCollider2D;
			if (box == null)
			{
				continue;
			}

			if (_colliderSizes == null)
			{
				_colliderSizes = new Dictionary<BoxCollider2D, Vector2>();
			}
			if (!_colliderSizes.ContainsKey(box))
			{
				_colliderSizes[box] = box.size;
			}

			Vector2 size = _colliderSizes[box];
			box.size = new Vector2(Mathf.Max(0f, size.x - amount * 2f), Mathf.Max(0f, size.y - amount * 2f));
		}
	}

	/// <summary>
	/// Called before the brick becomes physical: the brick stops being driven and the triggers go
	/// back to their pool.
	/// </summary>
	public void PreCleanup()
	{
		_fallSpeed = 0f;
		_hasTarget = false;
		_rotationLeft = 0f;
		_ReturnTriggers();
	}

	private void FixedUpdate()
	{
		if (brick == null || brick.physical || _GetBody() == null)
		{
			return;
		}

		float dt = Time.fixedDeltaTime;
		Vector2 velocity = new Vector2(0f, -_fallSpeed);

		if (_hasTarget)
		{
			float targetWorldX = _targetX;
			if (brick.gameWorldTransform != null)
			{
				targetWorldX = brick.gameWorldTransform.TransformPoint(new Vector3(_targetX, 0f)).x;
			}
			if (dt > 0f)
			{
				velocity.x = Mathf.Clamp((targetWorldX - transform.position.x) / dt, -_HORIZONTAL_SPEED, _HORIZONTAL_SPEED);
			}
		}

		_body.velocity = velocity;
		_body.angularVelocity = 0f;

		if (_rotationLeft != 0f)
		{
			float step = Mathf.Min(Mathf.Abs(_rotationLeft), _ROTATION_SPEED * dt) * Mathf.Sign(_rotationLeft);
			_rotationLeft -= step;
			transform.rotation = Quaternion.Euler(0f, 0f, transform.rotation.eulerAngles.z + step);
			if (Mathf.Abs(_rotationLeft) < 0.001f)
			{
				_rotationLeft = 0f;
				transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Round(transform.rotation.eulerAngles.z / 90f) * 90f);
				if (brickRotated != null)
				{
					brickRotated();
				}
			}
		}

		_UpdateTriggers();
	}

	private void OnDestroy()
	{
		_ReturnTriggers();
	}

	private Rigidbody2D _GetBody()
	{
		if (_body == null)
		{
			_body = GetComponent<Rigidbody2D>();
		}
		return _body;
	}

	private void _UpdateTriggers()
	{
		if (_triggers != null)
		{
			_triggers.transform.position = transform.position;
			_triggers.transform.rotation = transform.rotation;
		}
	}

	private void _ReturnTriggers()
	{
		if (_triggers != null)
		{
			_triggers.SetActive(false);
			BrickHelper.ReturnTriggers(_triggers, _triggersResourceId);
			_triggers = null;
		}
	}
}
