using UnityEngine;

/// <summary>
/// Shakes the board's wizard by up to strength (x, y) for duration, like the camera shake.
/// </summary>
public class WizardShakeEffect : CameraShakeEffect, IWizardInjectable
{
	public WizardShakeEffect(Vector2 strength, float duration) : base(strength, duration)
	{
	}

	public void SetWizard(AbstractWizard wizard)
	{
		_SetTarget(wizard != null && wizard.hasGameObject ? wizard.gameObject : null);
	}

	public override AbstractEffect Clone()
	{
		return new WizardShakeEffect(_strength, _duration);
	}
}
