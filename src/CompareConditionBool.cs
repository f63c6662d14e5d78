using System;

/// <summary>
/// Keeps a condition's status in step with a bool data model: every change is compared with a fixed
/// target, and the sign goes to the base class.
/// </summary>
public class CompareConditionBool : AbstractCompareCondition
{
    private DataModelBool _model;
    private bool _targetValue;

    public CompareConditionBool(DataModelBool model, bool targetValue, 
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
        // Runs the comparison on the current value without waiting for a change event.
        _HandleModelValueChanged(_model.value, _model.value);
    }

    private void _HandleModelValueChanged(bool value, bool prevValue)
    {
        // Bool ordering puts false before true, so value true against target false gives a
        // positive result, and equal values give zero.
        var compareResult = value.CompareTo(_targetValue);
        _UpdateStatus(compareResult);
    }
}
