/*
 * Runs an effect tied to a brick: it switches on and off through the _active property and tears
 * itself down when its brick is removed. Setting _active from false to true calls _AddEffect, and
 * from true to false calls _RemoveEffect. Cleanup unhooks the brick's remove event, runs
 * _RemoveEffect and then raises removed.
 */
using System;
using UnityEngine;

public class AbstractBrickEffect : IUpdatable, ICleanup, IInjectable 
{
	protected Brick _brick;

	protected GameObject _skin;

	protected bool _hasBrick;

    private bool __active;

	public AbstractBrickEffect ()
	{
	}

    public event Action<AbstractBrickEffect> removed;

    public GameObject container
    {
        protected get;
        set;
    }

    protected bool _active
    {
        get
        {
            return __active;
        }

        set
        {
            _SetActive(value);
        }
    }

	public virtual void Cleanup()
	{
		if (_brick != null) 
		{
			_brick.remove -= _HandleBrickRemoved;
		}

		_RemoveEffect();
		_OnRemoved();
	}

	public virtual void SetBrick(Brick brick)
	{
		_brick = brick;
		_brick.remove += _HandleBrickRemoved;

		_hasBrick = !(_brick == null);
	}

	public virtual void Update()
	{
	}

	public virtual void FixedUpdate()
	{
	}

	protected virtual void _AddEffect()
	{
	}

	protected virtual void _RemoveEffect()
	{
		if (_skin != null)
		{
			GameObject.Destroy(_skin);
		}
	}

	private void _OnRemoved()
	{
		if (removed != null)
		{
			removed(this);
		}
	}

	private void _HandleBrickRemoved(WorldObject worldObject)
	{
		Cleanup();
	}

	/// <summary>
	/// Only real transitions run a hook, so setting the same value twice does nothing and
	/// _AddEffect cannot run twice without a _RemoveEffect in between.
	/// </summary>
	private void _SetActive(bool value)
	{
		bool previousValue = __active;
		__active = value;

		if (_active && !previousValue)
		{
			_AddEffect();
		}
		else if (!_active && previousValue)
		{
			_RemoveEffect();
		}
	}
}
