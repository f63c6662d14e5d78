/// <summary>
/// Succeeds each time a child's success leaves every child in SUCCESS.
/// </summary>
public class AllCompoundCondition : AbstractCompoundCondition
{
    public AllCompoundCondition() : base(false, true)
    {
    }

    /// <summary>
    /// Any child not yet in SUCCESS ends the check early. The child that reported is the one handed
    /// to _OnSuccess.
    /// </summary>
    protected override void _CheckStatus(AbstractCondition condition)
    {
        foreach (AbstractCondition child in _conditions)
        {
            if (child.status != Status.SUCCESS)
            {
                return;
            }
        }
        _OnSuccess(condition);
    }

    /// <summary>
    /// Progress is the share of children in SUCCESS and is 0 when there are none. With 2 of 5
    /// succeeded it returns 0.4; the float cast keeps this from being integer division.
    /// </summary>
    protected override float _GetProgress()
    {
        if (_conditions.Count == 0)
        {
            return 0f;
        }

        int succeeded = 0;
        foreach (AbstractCondition child in _conditions)
        {
            if (child.status == Status.SUCCESS)
            {
                succeeded++;
            }
        }
        return succeeded / (float)_conditions.Count;
    }
}
