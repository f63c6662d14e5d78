
public interface IWizardAnimationControllerInjectable : IInjectable
{
	/// <summary>
	/// Injectable that receives a WizardAnimationController through its single setter method.
	/// </summary>
	void SetWizardAnimationController(WizardAnimationController wizardAnimationController);
}
