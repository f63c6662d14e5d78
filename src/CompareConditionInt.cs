using System;

/// <summary>
/// Compares an int data model with a fixed target on every change and passes the sign of the
/// comparison to the base class status logic.
/// </summary>
public class CompareConditionInt : AbstractCompareCondition
{
    private DataModelInt _model;
    private int _targetValue;

    public CompareConditionInt(DataModelInt model, int targetValue,
        ComparisonType comparisonTypeIn = ComparisonType.EQUAL, ValueDirection valueDirectionIn = ValueDirection.NONE) : base(comparisonTypeIn, valueDirectionIn)
    {
        _model = model;
        _targetValue = targetValue;

        _model.valueChanged += _HandleModelValueChanged;
    }

    public override void Cleanup()
    {
        if(_model != null)
        {
            _model.valueChanged -= _HandleModelValueChanged;
        }
    }

    protected override float _GetProgress()
    {
        // For example, value 6 with target 8 reports a progress of 0.75.
        return Convert.ToSingle(_model.value) / Convert.ToSingle(_targetValue);
    }

    public override void ForceUpdate()
    {
        _HandleModelValueChanged(_model.value, _model.value);
    }

    private void _HandleModelValueChanged(int value, int prevValue)
    {
        // The result is negative below the target, zero at it and positive above it.
        var compareResult = value.CompareTo(_targetValue);
        _UpdateStatus(compareResult);
    }
}
