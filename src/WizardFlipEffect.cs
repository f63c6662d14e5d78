/// <summary>
/// Turns the wizard to face the other way; ends at once.
/// </summary>
public class WizardFlipEffect : AbstractEffect, IWizardInjectable
{
	private AbstractWizard _wizard;

	public WizardFlipEffect() : base()
	{
	}

	public void SetWizard(AbstractWizard wizard)
	{
		_wizard = wizard;
	}

	public override AbstractEffect Clone()
	{
		return new WizardFlipEffect();
	}

	protected override void _Start()
	{
		if (_wizard != null && _wizard.movementController != null)
		{
			_wizard.movementController.Flip();
		}
		_CompleteAndFinish();
	}
}
