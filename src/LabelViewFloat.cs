/*
 * Shows a float data model on one TextMeshPro label, found on the skin or its children, rounded to
 * a set number of decimals. It redraws on each valueChanged event until Cleanup unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LabelViewFloat : AbstractDataModelView<float>
{
	protected TextMeshProUGUI _label;
	protected DataModelFloat _dataModel;
	
	protected int _decimals;
	
	public LabelViewFloat(DataModelFloat model, GameObject skin, int decimals = 2) : base(model, skin)
	{
		_decimals = decimals;
	
		// Attempt to find label on the skin itself, then in its children
		_label = _skin.GetComponent<TextMeshProUGUI>();
		if (_label == null)
		{
			_label = _skin.GetComponentInChildren<TextMeshProUGUI>();
		}
		
		_dataModel	= (DataModelFloat)model;
		// The handler ignores the event values and rereads the model.
		_dataModel.valueChanged += _HandleValueChanged;
		
		_UpdateView();
	}
	
	override public void	Cleanup()
	{
		if (_dataModel != null)
		{
			_dataModel.valueChanged -= _HandleValueChanged;
		}
		
		base.Cleanup();
	}
	
	override protected void _UpdateView()
	{
		_label.text = _TrimDecimals(_dataModel.value, _decimals).ToString();
	}

	protected float _TrimDecimals (float value, int decimals = 0)
	{
		// _UpdateView passes _decimals, so the field and the parameter agree. With 2, 3.14159
		// times 100 rounds to 314 and returns 3.14, and with 0 the value rounds to a whole number.
		float mult = _decimals == 0 ? 1 : Mathf.Pow( 10, decimals );
		return ( Mathf.Round( value * mult) / mult );
	}
	
	protected void _HandleValueChanged(float newValue, float prevValue)
	{
		_UpdateView();
	}
}
