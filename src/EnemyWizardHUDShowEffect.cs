/// <summary>
/// Shows the injected enemy wizard HUD, instantly or not as set at construction, and completes at
/// once; with no HUD injected it just completes.
/// </summary>
public class EnemyWizardHUDShowEffect : AbstractEffect, IEnemyWizardHUDInjectable, IInjectable
{
	private AbstractWizardHUD _wizardHUD;
	private bool _instant;

	public EnemyWizardHUDShowEffect(bool instant = false)
	{
		_instant = instant;
	}

	public void SetWizardHUD(AbstractWizardHUD wizardHUD)
	{
		_wizardHUD = wizardHUD;
	}

	public override AbstractEffect Clone()
	{
		return new EnemyWizardHUDShowEffect(_instant);
	}

	protected override void _Start()
	{
		if (_wizardHUD != null)
		{
			_wizardHUD.Show(_instant);
		}
		_CompleteAndFinish();
	}
}
