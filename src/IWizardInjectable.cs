/// <summary>
/// Internal injectable that receives an AbstractWizard through its single setter.
/// </summary>
internal interface IWizardInjectable : IInjectable
{
	void SetWizard(AbstractWizard wizard);
}
