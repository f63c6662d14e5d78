/*
 * Entering this state marks the wizard as winner, which EnemyGameFinishController and
 * EnemyGameBaskController read when enabled.
 */
using UnityEngine;

public class EnemyRoofController: AbstractStateController
{
	protected AbstractWizard _wizard;

	public EnemyRoofController(AbstractWizard wizard)
	{
		this._wizard = wizard;
	}

	public override void Enable(string prevStateName, object data = null)
	{
		base.Enable(prevStateName, data);
		this._wizard.SetWinner();
	}
}
