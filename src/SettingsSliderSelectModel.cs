/*
 * Holds a slider value in 0..1 and raises change on every set. SetValue reports whether the
 * request was honoured without clamping.
 */
using System;
using UnityEngine;

public class SettingsSliderSelectModel : SettingsItemSelectModel
{
	public SettingsSliderSelectModel(float originalValue, string idIn, string nameIn, string resourceNameIn = null) : base(idIn, nameIn, resourceNameIn)
	{
		// The starting value is stored without clamping.
		value = originalValue;
	}

	public event Action<SettingsSliderSelectModel> change;

	public float value { get; private set; }

	public bool SetValue(float valueIn)
	{
		// Clamping always happens and the result is stored even when the request was out of range.
		float valueCanBe = Mathf.Clamp01(valueIn);

		value = valueCanBe;
		_OnChange();

		// Returns false only when clamping moved the value by 0.05 or more: 1.1 becomes 1.0 and
		// returns false, while 1.02 becomes 1.0 and returns true.
		if (Mathf.Abs(value - valueIn) < 0.05f) {
			return true;
		}

		return false;
	}
 
	private void _OnChange() {
		if (change != null) {
			change(this);
		}
	}
}
