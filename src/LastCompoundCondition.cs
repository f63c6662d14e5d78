using System.Collections.Generic;

/// <summary>
/// Succeeds when all children but one have succeeded, reporting the remaining one as the success.
/// </summary>
public class LastCompoundCondition : AbstractCompoundCondition
{
    private bool _succeeded;

    public LastCompoundCondition() : base(false, false)
    {
    }

    public override void Reset()
    {
        // The succeeded list is rebuilt here and the succeeded flag is cleared.
        _succeededConditions = new List<AbstractCondition>();
        _succeeded = false;
    }

    protected override void _CheckStatus(AbstractCondition condition)
    {
        if (!_succeeded)
        {
            // With n conditions this fires once n-1 have succeeded, reporting the single
            // still-unmet condition.
            if (_succeededConditions.Count == _conditions.Count - 1)
            {
                // Only one we're missing is the last one so return success on that
                foreach (var otherCondition in _conditions)
                {
                    if (!_succeededConditions.Contains(otherCondition))
                    {
                        _OnSuccess(otherCondition);
                        _succeeded = true;
                    }
                }
            }
            else if (_conditions.Count == 1 && _succeededConditions.Count == 1)
            {
                // No matter what condition is fulfilled, as long as it's the only one, then return success
                _OnSuccess(condition);
                _succeeded = true;
            }
        }
    }

    protected override float _GetProgress()
    {
        // Divides by n-1, e.g. 2 of 4 gives about 0.67; a single condition gives 0 over 0 when
        // none succeeded.
        return _succeededConditions.Count / (float)(_conditions.Count-1);
    }
}
