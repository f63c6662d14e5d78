using System;

/// <summary>
/// Compares the gap between two float models, model minus target, against a fixed difference
/// instead of comparing the two models directly.
/// </summary>
public class DifferenceCompareConditionFloat : CompareConditionFloat
{
    private float _targetDifference;

    public DifferenceCompareConditionFloat(DataModelFloat model, DataModelFloat targetModel, float targetDifference,
        ComparisonType comparisonTypeIn = ComparisonType.EQUAL, ValueDirection valueDirectionIn = ValueDirection.NONE) : 
        base(model, targetModel, comparisonTypeIn, valueDirectionIn)
    {
        _targetDifference = targetDifference;
    }

    protected override float _GetProgress()
    {
        return Convert.ToSingle(_model.value - _targetModel.value) / Convert.ToSingle(_targetDifference);
    }

    protected override void _HandleValuesChanged(float value, float prevValue)
    {
        // For example, with model 10, target 4 and difference 5, the gap of 6 exceeds 5, which
        // gives a positive result and a progress of 1.2.
        var compareResult = (_model.value - _targetModel.value).CompareTo(_targetDifference);
        _UpdateStatus(compareResult);
    }
}
