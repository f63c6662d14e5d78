/// <summary>
/// Condition met when a value compares to its target as the ComparisonType names; subclasses pass
/// the sign of value.CompareTo(target) to _UpdateStatus.
/// </summary>
public abstract class AbstractCompareCondition : AbstractCondition
{
    protected ComparisonType _comparisonType;
    protected ValueDirection _valueDirection;

    public AbstractCompareCondition(ComparisonType comparisonTypeIn, ValueDirection valueDirectionIn)
    {
        _comparisonType = comparisonTypeIn;
        _valueDirection = valueDirectionIn;
    }

    /// <summary>
    /// Success is raised when the status turns to SUCCESS, or on every met check with
    /// alwaysDispatchStatus; an unmet check sets FAIL.
    /// </summary>
    protected void _UpdateStatus(int compareResult)
    {
        bool met;
        switch (_comparisonType)
        {
            case ComparisonType.NOT_EQUAL:
                met = compareResult != 0;
                break;
            case ComparisonType.LESS_THAN:
                met = compareResult < 0;
                break;
            case ComparisonType.LESS_THAN_OR_EQUAL:
                met = compareResult <= 0;
                break;
            case ComparisonType.GREATER_THAN:
                met = compareResult > 0;
                break;
            case ComparisonType.GREATER_THAN_OR_EQUAL:
                met = compareResult >= 0;
                break;
            default:
                met = compareResult == 0;
                break;
        }

        if (!met)
        {
            status = Status.FAIL;
        }
        else if (status != Status.SUCCESS || alwaysDispatchStatus)
        {
            _OnSuccess(this);
        }
    }
}
