/// <summary>
/// Reports success once, as soon as any of its child conditions has succeeded, and a latch blocks
/// any repeat until Reset clears it.
/// </summary>
public class FirstCompoundCondition : AbstractCompoundCondition
{
    private bool _succeeded;

    public FirstCompoundCondition() : base(false, false)
    {
    }

    public override void Reset()
    {
        base.Reset();
        _succeeded = false;
    }

    protected override void _CheckStatus(AbstractCondition condition)
    {
        if (_succeededConditions.Count > 0 && !_succeeded)
        {
            _OnSuccess(condition);
            _succeeded = true;
        }
    }

    protected override float _GetProgress()
    {
        // Progress is the highest progress among the children; with no children it stays at
        // float.MinValue.
        float maxProgress = float.MinValue;
        foreach (var condition in _conditions)
        {
            if(condition.progress > maxProgress)
            {
                maxProgress = condition.progress;
            }
        }
        return maxProgress;
    }
}
