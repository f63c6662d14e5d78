using System;

/// <summary>
/// Changes a brick while it is applied: Brick.ApplyModifier binds it with SetBrick and calls Apply,
/// the brick ticks Update and FixedUpdate and calls Cleanup when the modifier is removed.
/// complete is raised once the modifier has done its work.
/// </summary>
public abstract class AbstractBrickModifier : IInjectable
{
	protected Brick _brick;

	public event Action<AbstractBrickModifier> complete;

	/// <summary>
	/// Modifier types removed from the brick before this one is applied; null removes none.
	/// </summary>
	public Type[] modifiersToRemove { get; private set; }

	protected AbstractBrickModifier(Type[] modifiersToRemove = null)
	{
		this.modifiersToRemove = modifiersToRemove;
	}

	public void SetBrick(Brick brick)
	{
		_brick = brick;
	}

	public virtual void Apply()
	{
	}

	/// <summary>
	/// A fresh copy for another brick; null when the modifier is not carried over.
	/// </summary>
	public virtual AbstractBrickModifier Clone()
	{
		return null;
	}

	public virtual void Cleanup()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void FixedUpdate()
	{
	}

	protected void _OnComplete()
	{
		if (complete != null)
		{
			complete(this);
		}
	}
}
