using System;

/// <summary>
/// Compares one float model against another and reports the sign to the base class status logic,
/// running again whenever either model changes.
/// </summary>
public class CompareConditionFloat : AbstractCompareCondition
{
    protected DataModelFloat _model;
    protected DataModelFloat _targetModel;

    public CompareConditionFloat(DataModelFloat model, DataModelFloat targetValue,
        ComparisonType comparisonTypeIn = ComparisonType.EQUAL, ValueDirection valueDirectionIn = ValueDirection.NONE) : base(comparisonTypeIn, valueDirectionIn)
    {
        _model = model;
        _targetModel = targetValue;

        _model.valueChanged += _HandleValuesChanged;
        _targetModel.valueChanged += _HandleValuesChanged;
    }

    public override void Cleanup()
    {
        if (_model != null)
        {
            _model.valueChanged -= _HandleValuesChanged;
        }
        if(_targetModel != null)
        {
            _targetModel.valueChanged -= _HandleValuesChanged;
        }
    }

    protected override float _GetProgress()
    {
        // Progress is the ratio of the two values, so 3 against 4 gives 0.75.
        return Convert.ToSingle(_model.value) / Convert.ToSingle(_targetModel.value);
    }

    protected virtual void _HandleValuesChanged(float value, float prevValue)
    {
        // The event arguments are ignored, and both models are read fresh, so the result holds
        // whichever model raised the event.
        var compareResult = _model.value.CompareTo(_targetModel.value);
        _UpdateStatus(compareResult);
    }
}
