/// <summary>
/// During the intro, updates the enemy HUD and every scenery item that implements IUpdatable each
/// frame. A null HUD or scenery array is skipped.
/// </summary>
public class EnemyGameIntroController: AbstractStateController
{
	private AbstractWizardHUD _enemyWizardHud;
	private Scenery[] _scenery;

	public EnemyGameIntroController(AbstractWizardHUD enemyWizardHud, Scenery[] scenery)
	{
		this._enemyWizardHud = enemyWizardHud;
		this._scenery = scenery;
	}

	public override void UpdateController()
	{
		if(this._enemyWizardHud != null)
		{
			this._enemyWizardHud.Update();
		}

		if(this._scenery != null)
		{
			foreach(var s in this._scenery)
			{
				if(s is IUpdatable)
				{
					(s as IUpdatable).Update();
				}
			}
		}
	}
}
