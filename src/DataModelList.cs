using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Data model of a list of strings; valueChanged(list, added) is raised on each Add.
/// </summary>
public class DataModelList : IDataModel, IEnumerable<string>
{
	private List<string> _values = new List<string>();

	/// <summary>
	/// While true, Add raises no event.
	/// </summary>
	public bool suppressEvents;

	public event Action<List<string>, string> valueChanged;

	public void Add(string value)
	{
		_values.Add(value);
		if (!suppressEvents && valueChanged != null)
		{
			valueChanged(_values, value);
		}
	}

	public bool Contains(string value)
	{
		return _values.Contains(value);
	}

	public IEnumerator<string> GetEnumerator()
	{
		return _values.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return _values.GetEnumerator();
	}
}
