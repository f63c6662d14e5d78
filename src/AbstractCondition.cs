using System;

/// <summary>
/// Base of the game's rule conditions: raises success when met, and reports a progress towards it.
/// </summary>
public abstract class AbstractCondition : ICleanup
{
    public enum Status
    {
        NONE,
        FAIL,
        SUCCESS
    }

    /// <summary>
    /// Carries the condition that was met: the condition itself, or for a compound the child that
    /// completed it.
    /// </summary>
    public event Action<AbstractCondition> success;

    /// <summary>
    /// When set, success is raised on every check that is met, not only when the status turns to
    /// SUCCESS.
    /// </summary>
    public bool alwaysDispatchStatus;

    public Status status { get; protected set; }

    public float progress
    {
        get { return _GetProgress(); }
    }

    public virtual void Cleanup()
    {
    }

    public virtual void Reset()
    {
        status = Status.NONE;
    }

    /// <summary>
    /// Checks the condition again without waiting for a change.
    /// </summary>
    public virtual void ForceUpdate()
    {
    }

    protected virtual float _GetProgress()
    {
        return status == Status.SUCCESS ? 1f : 0f;
    }

    protected void _OnSuccess(AbstractCondition condition)
    {
        status = Status.SUCCESS;

        if (success != null)
        {
            success(condition);
        }
    }
}
