using UnityEngine;
using System.Collections.Generic;
using System;

public class AnalyticsEvent : ICleanup
{
	public Action<AnalyticsData> eventTrigger;

	private AbstractCondition _condition;
	private string _category;
	private string _action;
	private IDataModel _dataModelAction;
	private IDataModel _dataModelLabel;
	private IDataModel _dataModelValue;
	private Dictionary<string, string> _actionMapping;
	private Dictionary<string, string> _labelMapping;
	private bool _checkAllUsers;

	/// <summary>
	/// Initializes a new instance of the <see cref="AnalyticsEvent"/> class.
	/// </summary>
	/// <param name="condition">Condition.</param>
	/// <param name="category">Category.</param>
	/// <param name="action">Action.</param>
	/// <param name="dataModelLabel">Data model label.</param>
	/// <param name="dataModelValue">Data model value.</param>
	/// <param name="checkAllUsers">If set to <c>true</c> check all users when sending.</param>
	public AnalyticsEvent(AbstractCondition condition,
		string category,
		string action,
		IDataModel dataModelLabel = null,
		IDataModel dataModelValue = null,
		bool checkAllUsers = false,
		Dictionary<string, string> labelMapping = null)
	{
		_condition = condition;
		_category = category;
		_action = action;
		_dataModelLabel = dataModelLabel;
		_dataModelValue = dataModelValue;
		_checkAllUsers = checkAllUsers;
		_labelMapping = labelMapping;

		// Subscribes at construction; Cleanup must run to detach it from the condition.
		_condition.success += _HandleEventTriggered;
	}

	public AnalyticsEvent(AbstractCondition condition,
		string category,
		IDataModel dataModelAction,
		IDataModel dataModelLabel = null,
		IDataModel dataModelValue = null,
		bool checkAllUsers = false,
		Dictionary<string, string> actionMapping = null,
		Dictionary<string, string> labelMapping = null)
	{
		_condition = condition;
		_category = category;
		_dataModelAction = dataModelAction;
		_dataModelLabel = dataModelLabel;
		_dataModelValue = dataModelValue;
		_checkAllUsers = checkAllUsers;
		_actionMapping = actionMapping;
		_labelMapping = labelMapping;

		_condition.success += _HandleEventTriggered;
	}

	public void Cleanup()
	{
		if (_condition != null)
		{
			_condition.success -= _HandleEventTriggered;
			_condition.Cleanup();
		}
	}

	/// <summary>
	/// Unknown model types and a null model give an empty string.
	/// </summary>
	private string _ConvertToString(IDataModel dataModel)
	{
		var returnValue = string.Empty;
		if (dataModel is DataModelBool)
		{
			returnValue += (dataModel as DataModelBool).value.ToString();
		}
		else if (dataModel is DataModelInt)
		{
			returnValue += (dataModel as DataModelInt).value.ToString();
		}
		else if (dataModel is DataModelFloat)
		{
			returnValue += (dataModel as DataModelFloat).value.ToString();
		}
		else if (dataModel is DataModelString)
		{
			returnValue += (dataModel as DataModelString).value;
		}
		return returnValue;
	}

	private int _ConvertToInt(IDataModel dataModel)
	{
		int returnValue = 0;
		if (dataModel is DataModelBool)
		{
			returnValue = (dataModel as DataModelBool).value ? 1 : 0;
		}
		else if (dataModel is DataModelInt)
		{
			returnValue = (dataModel as DataModelInt).value;
		}
		else if (dataModel is DataModelFloat)
		{
			returnValue = (int)(dataModel as DataModelFloat).value;
		}
		else if (dataModel is DataModelString)
		{
			// Throws on non-numeric text, so string models used as values must hold digits.
			returnValue = int.Parse((dataModel as DataModelString).value);
		}

		return returnValue;
	}

	private string _GetMappedValue(string key, Dictionary<string, string> mapping)
	{
		if (mapping != null && mapping.ContainsKey(key))
		{
			return mapping[key];
		}
		// Keys with no mapping, or no mapping at all, pass through unchanged.
		return key;
	}

	private void _OnEventTriggered(AnalyticsData data)
	{
		if (eventTrigger != null)
		{
			eventTrigger(data);
		}
	}

	private void _HandleEventTriggered(AbstractCondition condition)
	{
		var data = new AnalyticsData();

		data.category = _category;

		if (_dataModelAction != null)
		{
			data.action = _GetMappedValue(_ConvertToString(_dataModelAction), _actionMapping);
		}
		else
		{
			data.action = _action;
		}
			
		// Value is attached only alongside a label, matching the payload rule that ev needs el.
		if (_dataModelLabel != null)
		{
			data.label = _GetMappedValue(_ConvertToString(_dataModelLabel), _labelMapping);

			if(_dataModelValue != null)
			{
				data.hasValue = true;
				data.value = _ConvertToInt(_dataModelValue);
			}
		}

		data.checkAllUsers = _checkAllUsers;

		_OnEventTriggered(data);
	}
}
