/// <summary>
/// Plays the wizard's action pose (the wave that places a brick); ends at once.
/// </summary>
public class WizardActionEffect : AbstractEffect, IWizardInjectable
{
	protected AbstractWizard _wizard;

	public WizardActionEffect() : base()
	{
	}

	public void SetWizard(AbstractWizard wizard)
	{
		_wizard = wizard;
	}

	public override AbstractEffect Clone()
	{
		return new WizardActionEffect();
	}

	protected override void _Start()
	{
		if (_wizard != null && _wizard.animationController != null)
		{
			_Play(_wizard.animationController);
		}
		_CompleteAndFinish();
	}

	protected virtual void _Play(WizardAnimationController animationController)
	{
		animationController.DoAction();
	}
}
