/// <summary>
/// On entry, makes the wizard disappear unless it is the winner, then runs the base enable.
/// </summary>
public class EnemyGameFinishController: AbstractStateController
{
	private AbstractWizard _wizard;

	public EnemyGameFinishController(AbstractWizard wizard)
	{
		this._wizard = wizard;
	}

	public override void Enable(string prevStateName, object data = null)
	{
		if(!this._wizard.winner)
		{
			this._wizard.Disappear(false);
		}

		base.Enable(prevStateName, data);
	}
}
