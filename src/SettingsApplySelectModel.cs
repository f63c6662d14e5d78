/*
 * Holds an enabled flag for an apply row and raises change on every assignment, including one that
 * sets the value it already has.
 */
using System;
using UnityEngine;

public class SettingsApplySelectModel : SettingsItemSelectModel
{
	private bool _enabled;

	public SettingsApplySelectModel(string idIn, string nameIn, string resourceNameIn = null) : base(idIn, nameIn, resourceNameIn)
	{
	}

	public event Action<SettingsApplySelectModel> change;

	public bool enabled
	{
		get { return _enabled; }
		// Going through _SetEnabled means listeners such as SettingsApplyItem redraw on each set.
		set { _SetEnabled(value); }
	}

	//================================================================================
	// Private Functions
	//--------------------------------------------------------------------------------
	
	private void _OnChange()
	{
		if (change != null)
		{
			change(this);
		}
	}

	private void _SetEnabled(bool value)
	{
		_enabled = value;
		_OnChange();
	}
}
