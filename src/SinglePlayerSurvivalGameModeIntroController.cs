/// <summary>
/// Queues the survival intro as a sequence of effects when the state is enabled: ambient music,
/// then, unless skipped, a wizard cast animation, the enemy HUD reveal, a delay, the cast ending
/// with a laugh and a shorter delay. A final delegate switches the flow to COUNTDOWN. SetWizard and
/// SetWizardHUD must be called before Enable; a null wizard or HUD omits its effects. Skipping
/// keeps the music, the HUD reveal with its skip flag and the final switch.
/// </summary>
public class SinglePlayerSurvivalGameModeIntroController : GameModeIntroController, IEnemyWizardHUDInjectable, IWizardInjectable {
	private AbstractWizardHUD _enemyWizardHUD;
	private AbstractWizard _wizard;
	private bool _skipIntroduction;

	public SinglePlayerSurvivalGameModeIntroController(bool skipIntroduction = false)
	{
		_skipIntroduction = skipIntroduction;
	}

	public override void Enable(string prevStateName, object data)
	{
		base.Enable(prevStateName, data);

		_effectRunner.AddEffect( new MusicPlayEffect("AMBIENCE_GHOSTS", "AMBIENT", 1F, false, 0F, true) );

		if (!_skipIntroduction && _wizard != null)
		{
			WizardCastOtherAnimationEffect wizardCastOtherAnimationEffect = new WizardCastOtherAnimationEffect(true, 1F);
			wizardCastOtherAnimationEffect.SetWizardAnimationController( _wizard.animationController );
			_effectRunner.AddEffect(wizardCastOtherAnimationEffect);
		}

		if (_enemyWizardHUD != null)
		{
			// The HUD effect is added even when skipping; it receives the skip flag instead.
			EnemyWizardHUDShowEffect enemyWizardHudTransitionEffect = new EnemyWizardHUDShowEffect(_skipIntroduction);
			enemyWizardHudTransitionEffect.SetWizardHUD(_enemyWizardHUD);
			_effectRunner.AddEffect(enemyWizardHudTransitionEffect);
		}

		if (!_skipIntroduction)
		{
			_effectRunner.AddEffect( new DelayEffect(2F, true) );
		}

		if (!_skipIntroduction && _wizard != null)
		{
			WizardCastOtherAnimationEffect wizardCastOtherAnimationEffectOff = new WizardCastOtherAnimationEffect(false, 1F);
			wizardCastOtherAnimationEffectOff.SetWizardAnimationController( _wizard.animationController );
			_effectRunner.AddEffect(wizardCastOtherAnimationEffectOff);

			WizardLaughHardEffect wizardLaughHardEffect = new WizardLaughHardEffect();
			wizardLaughHardEffect.SetWizard(_wizard);
			_effectRunner.AddEffect(wizardLaughHardEffect);
		}

		if (!_skipIntroduction)
		{
			_effectRunner.AddEffect( new DelayEffect(0.5F, true) );
		}

		// Added in every case, so the flow reaches COUNTDOWN even when the introduction is
		// skipped.
		_effectRunner.AddEffect( new DelegateEffect(_HandleIntroComplete));
	}

	public void SetWizardHUD(AbstractWizardHUD wizardHUD)
	{
		_enemyWizardHUD = wizardHUD;
	}

	public void SetWizard(AbstractWizard wizard)
	{
		_wizard = wizard;
	}

	private void _HandleIntroComplete()
	{
		_stateFlowController.stateMachine.ChangeState("COUNTDOWN");
	}
}
