/// <summary>
/// Injectable that receives an AbstractWizardHUD through its SetWizardHUD method.
/// </summary>
public interface IEnemyWizardHUDInjectable : IInjectable
{
	void SetWizardHUD(AbstractWizardHUD wizardHUD);
}
