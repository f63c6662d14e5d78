using System.Collections.Generic;

/// <summary>
/// Condition built from child conditions; each child's success is noted in _succeededConditions
/// and handed to _CheckStatus.
/// </summary>
public abstract class AbstractCompoundCondition : AbstractCondition
{
    protected List<AbstractCondition> _conditions = new List<AbstractCondition>();
    protected List<AbstractCondition> _succeededConditions = new List<AbstractCondition>();

    private bool _cleanupConditions;

    /// <summary>
    /// With cleanupConditions the children are cleaned up with the compound; without it their
    /// owner cleans them up (AbstractGameMode does so for the per-game end conditions).
    /// </summary>
    public AbstractCompoundCondition(bool alwaysDispatchStatusIn, bool cleanupConditionsIn)
    {
        alwaysDispatchStatus = alwaysDispatchStatusIn;
        _cleanupConditions = cleanupConditionsIn;
    }

    public void AddCompareCondition(AbstractCondition condition)
    {
        _conditions.Add(condition);
        condition.success += _HandleConditionSuccess;
    }

    public override void Cleanup()
    {
        foreach (AbstractCondition condition in _conditions)
        {
            condition.success -= _HandleConditionSuccess;
            if (_cleanupConditions)
            {
                condition.Cleanup();
            }
        }
    }

    public override void Reset()
    {
        base.Reset();
        _succeededConditions = new List<AbstractCondition>();
        foreach (AbstractCondition condition in _conditions)
        {
            condition.Reset();
        }
    }

    public override void ForceUpdate()
    {
        foreach (AbstractCondition condition in _conditions)
        {
            condition.ForceUpdate();
        }
    }

    protected abstract void _CheckStatus(AbstractCondition condition);

    private void _HandleConditionSuccess(AbstractCondition condition)
    {
        if (!_succeededConditions.Contains(condition))
        {
            _succeededConditions.Add(condition);
        }
        _CheckStatus(condition);
    }
}
