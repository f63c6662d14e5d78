using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A world object that flies on its own: it reports hit when a collider with one of _triggerTags
/// enters its trigger, and complete when its flight is over (_OnComplete).
/// </summary>
public abstract class AbstractFlyingObject : WorldObject
{
	protected List<string> _triggerTags = new List<string>();

	private CollisionHandler _collisionHandler;

	protected AbstractFlyingObject(GameObject startParent = null) : base(startParent)
	{
	}

	public event Action<AbstractFlyingObject, Collider2D> hit;
	public event Action<AbstractFlyingObject> complete;

	public override void Cleanup()
	{
		if (_collisionHandler != null)
		{
			_collisionHandler.triggerEnter -= _HandleTriggerEnter;
			_collisionHandler = null;
		}
		base.Cleanup();
	}

	protected override void _Init()
	{
		base._Init();
		_collisionHandler = _gameObject.GetComponent<CollisionHandler>();
		if (_collisionHandler == null)
		{
			_collisionHandler = _gameObject.AddComponent<CollisionHandler>();
		}
		_collisionHandler.triggerEnter += _HandleTriggerEnter;
	}

	protected void _OnComplete()
	{
		if (complete != null)
		{
			complete(this);
		}
	}

	private void _HandleTriggerEnter(Collider2D collider)
	{
		if (_triggerTags.Contains(collider.tag) && hit != null)
		{
			hit(this, collider);
		}
	}
}
