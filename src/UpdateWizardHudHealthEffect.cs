/// <summary>
/// Refreshes the injected wizard's HUD health view for the injected user. It skips silently when
/// the wizard, its HUD or the view is missing, and it always completes immediately.
/// </summary>
public class UpdateWizardHudHealthEffect : AbstractEffect, IWizardInjectable, IUserInjectable, IInjectable
{
	private AbstractWizard _wizard;
	private IUser _user;

	public UpdateWizardHudHealthEffect() : base()
	{
	}

	public void SetWizard(AbstractWizard wizard)
	{
		_wizard = wizard;
	}

	public override AbstractEffect Clone()
	{
		return new UpdateWizardHudHealthEffect();
	}

	public void SetUser(IUser user)
	{
		_user = user;
	}

	protected override void _Start()
	{
		if (_wizard != null && _wizard.wizardHUD != null && _wizard.wizardHUD.healthView != null)
		{
			_wizard.wizardHUD.healthView.SetUser(_user);
			_wizard.wizardHUD.healthView.UpdateView();
		}
		_CompleteAndFinish();
	}
}
