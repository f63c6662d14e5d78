using UnityEngine;

/// <summary>
/// Startles the wizard (its animator's startle trigger, whose state plays the startle line); ends
/// at once.
/// </summary>
public class WizardStartleEffect : WizardActionEffect
{
	public override AbstractEffect Clone()
	{
		return new WizardStartleEffect();
	}

	protected override void _Play(WizardAnimationController animationController)
	{
		GameObject wizardObject = _wizard.FindChildByName("WizardObject/Wizard");
		if (wizardObject != null)
		{
			wizardObject.GetComponent<Animator>().SetTrigger("startle");
		}
	}
}
