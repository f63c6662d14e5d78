/// <summary>
/// Enemy gameplay state that ticks the curse spawner and the HUD each frame.
/// </summary>
public class EnemyGamePlayController: AbstractStateController
{
	protected AbstractCurseSpawner _curseSpawner;
	protected WizardHUD _enemyWizardHUD;
	protected AbstractWizard _wizard;
	protected AbstractWizardHUD _wizardHUD;

	public EnemyGamePlayController(AbstractWizard wizard, AbstractCurseSpawner curseSpawner, AbstractWizardHUD wizardHUD)
	{
		this._curseSpawner = curseSpawner;
		this._wizard = wizard;
		this._wizardHUD = wizardHUD;

		//This is a hack, for now just disable the spell cloud for the enemy during game
		//The "SpellCloudContainer" child should be added to the wizard in the prefab
		wizard.FindChildByName("SpellCloudContainer").SetActive(false);
		// The wizard must have both named child objects, or FindChildByName's result is used on
		// null.
		wizard.FindChildByName("SpellCloudContainerDark").SetActive(false);
	}

	public override void Enable(string prevStateName, object data = null)
	{
		base.Enable(prevStateName, data);
	}

	public override void UpdateController()
	{
		if(this._curseSpawner != null)
		{
			this._curseSpawner.Update();
		}

		if(this._wizardHUD != null)
		{
			this._wizardHUD.Update();
		}
	}
}
