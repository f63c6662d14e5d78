/// <summary>
/// Internal injectable that receives an integer wizard id through its setter.
/// </summary>
internal interface IWizardIdInjectable : IInjectable
{
	void SetWizardId(int wizardId);
}
