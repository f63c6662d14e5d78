using System;

/// <summary>
/// Compares a string data model with a fixed target on each change and passes the ordering sign to
/// the base class status logic.
/// </summary>
public class CompareConditionString : AbstractCompareCondition
{
    private DataModelString _model;
    private string _targetValue;

    public CompareConditionString(DataModelString model, string targetValue,
        ComparisonType comparisonTypeIn = ComparisonType.EQUAL, ValueDirection valueDirectionIn = ValueDirection.NONE) : base(comparisonTypeIn, valueDirectionIn)
    {
        _model = model;
        _targetValue = targetValue;

        _model.valueChanged += _HandleModelValueChanged;
    }

    public override void Cleanup()
    {
        if (_model != null)
        {
            _model.valueChanged -= _HandleModelValueChanged;
        }
    }

    protected override float _GetProgress()
    {
        return Convert.ToSingle(_model.value) / Convert.ToSingle(_targetValue);
    }

    public override void ForceUpdate()
    {
        _HandleModelValueChanged(_model.value, _model.value);
    }

    private void _HandleModelValueChanged(string value, string prevValue)
    {
        // For example, with target "b" and value "a", "b".CompareTo("a") is positive and is
        // negated to negative, so the value ranks below the target. String.CompareTo uses the
        // current culture's ordering.
        var compareResult = -_targetValue.CompareTo(value);  // target is <operation> to value, but compare result should give <value> <operation> <target>
        _UpdateStatus(compareResult);
    }
}
