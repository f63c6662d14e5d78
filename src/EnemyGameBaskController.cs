/*
 * Finishes the enemy's game at once when enabled. If the wizard won, it also starts a laugh effect
 * and a random 3 to 4 second timer. When the timer completes, the wizard laughs again and a new
 * timer starts, so the laughing repeats for as long as UpdateController keeps ticking it. Disable
 * detaches the timer.
 */
using UnityEngine;

public class EnemyGameBaskController: AbstractStateController
{
	public event System.Action baskFinished;

	private const float _LAUGH_MIN_TIME = 3f;
	private const float _LAUGH_MAX_TIME = 4f;

	private AbstractWizardHUD _enemyWizardHud;
	private AbstractWizard _wizard;
	private Timer _laughTimer;

	public EnemyGameBaskController(AbstractWizard wizard, AbstractWizardHUD enemyWizardHud)
	{
		this._enemyWizardHud = enemyWizardHud;
		this._wizard = wizard;
	}

	public override void Enable(string prevStateName, object data = null)
	{
		if(this._wizard.winner)
		{
			this._Laugh();
		}

		// baskFinished is raised whether or not the wizard won, and before base.Enable runs.
		this._OnBaskFinished();
		base.Enable(prevStateName, data);
	}

	public override void Disable(string nextStateName)
	{
		if(this._laughTimer != null)
		{
			this._laughTimer.complete -= this._HandleLaughTimerComplete;
			this._laughTimer = null;
		}

		base.Disable(nextStateName);
	}

	public override void UpdateController()
	{
		if(this._enemyWizardHud != null)
		{
			this._enemyWizardHud.Update();
		}

		if(this._laughTimer != null)
		{
			this._laughTimer.Update();
		}
	}

	private void _OnBaskFinished()
	{
		if(this.baskFinished != null)
		{
			this.baskFinished();
		}
	}

	private void _Laugh()
	{
		var animationHardAction = new WizardLaughHardEffect();
		animationHardAction.SetWizard(this._wizard);
		animationHardAction.Start();

		this._laughTimer = new Timer(Random.Range(EnemyGameBaskController._LAUGH_MIN_TIME, EnemyGameBaskController._LAUGH_MAX_TIME), false);
		this._laughTimer.complete += this._HandleLaughTimerComplete;
	}

	private void _HandleLaughTimerComplete (Timer obj)
	{
		// _Laugh replaces the timer, so the finished one is unhooked first.
		this._laughTimer.complete -= this._HandleLaughTimerComplete;
		this._Laugh();
	}
}
