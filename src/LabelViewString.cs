/*
 * Shows a string data model on a legacy UI Text found on the skin or its children. It redraws on
 * every valueChanged event until Cleanup unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LabelViewString : AbstractDataModelView<string>
{
	private Text			_label;
	private DataModelString	_dataModel;
	
	public LabelViewString(DataModelString model, GameObject skin) : base(model, skin)
	{
		// Attempt to find label on the skin itself, then in its children
		_label = _skin.GetComponent<Text>();
		
		if (_label == null) {
			_label = _skin.GetComponentInChildren<Text>();
		}
		
		_dataModel	= (DataModelString)model;
		// The handler ignores both values passed to it and rereads the model in _UpdateView.
		_dataModel.valueChanged += _HandleValueChanged;
		
		_UpdateView();
	}
	
	override public void	Cleanup()
	{
		if (_dataModel != null) {
			_dataModel.valueChanged -= _HandleValueChanged;
		}
		
		base.Cleanup();
	}
	
	override protected void _UpdateView()
	{
		_label.text = _dataModel.value.ToString();
	}
	
	protected void _HandleValueChanged(string newValue, string prevValue)
	{
		_UpdateView();
	}
}
