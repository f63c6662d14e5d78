using System;
using System.Collections.Generic;

/// <summary>
/// Holds one value and raises valueChanged(new, previous) when it is set: by default only when the
/// value changes, on every set when made with dispatchOnlyOnChange false.
/// </summary>
public abstract class AbstractDataModel<T> : IDataModel
{
	private T _value;
	private bool _dispatchOnlyOnChange;

	/// <summary>
	/// While true, sets raise no event.
	/// </summary>
	public bool suppressEvents;

	public event Action<T, T> valueChanged;

	protected AbstractDataModel(bool dispatchOnlyOnChange)
	{
		_dispatchOnlyOnChange = dispatchOnlyOnChange;
	}

	public virtual T value
	{
		get { return _value; }
		set { _SetValue(value); }
	}

	/// <summary>
	/// Drops every listener.
	/// </summary>
	public virtual void Cleanup()
	{
		valueChanged = null;
	}

	protected void _SetValue(T newValue)
	{
		T previousValue = _value;
		_value = newValue;
		if (suppressEvents || valueChanged == null)
		{
			return;
		}
		if (_dispatchOnlyOnChange && EqualityComparer<T>.Default.Equals(previousValue, newValue))
		{
			return;
		}
		valueChanged(newValue, previousValue);
	}
}
