using System.Collections.Generic;

/// <summary>
/// Succeeds when a list model holds every required string: each change counts how many target
/// strings the model contains and compares that count with the target count.
/// </summary>
public class CompareConditionList : AbstractCompareCondition
{
    private DataModelList _model;
    private List<string> _targetValue;

    public CompareConditionList(DataModelList model, List<string> targetValue) : base(ComparisonType.EQUAL, ValueDirection.NONE)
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
        // For example, target [a, b, c] with a and c present gives 2 / 3, about 0.67.
        int metCriteria = 0;
        foreach (var value in _targetValue)
        {
            if (_model.Contains(value))
            {
                metCriteria++;
            }
        }
        return (float)metCriteria / (float)_targetValue.Count;
    }

    private void _HandleModelValueChanged(List<string> list, string value)
    {
        int metCriteria = 0;
        foreach (var reqValue in _targetValue)
        {
            if (_model.Contains(reqValue))
            {
                metCriteria++;
            }
        }

        // The count can never exceed the target count, so the result stays negative until every
        // required string is present and then becomes zero.
        var compareResult = metCriteria.CompareTo(_targetValue.Count);
        _UpdateStatus(compareResult);
    }
}
