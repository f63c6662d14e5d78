/// <summary>
/// Queues the single-player puzzle intro. The wizard starts a cast, the enemy HUD is shown, the
/// laser height line moves in, the wizard ends the cast and laughs, and play then moves to the
/// countdown state. With skipIntroduction set, the wizard effects and delays are dropped, the HUD
/// effect is told to skip, and the laser background is animated in at once. Every piece is
/// optional: each step runs only when its wizard, HUD or background was injected before Enable.
/// </summary>
public class SinglePlayerPuzzleGameModeIntroController : GameModeIntroController, 
    IEnemyWizardHUDInjectable, IWizardInjectable, IBackgroundsInjectable {
    private AbstractWizardHUD _enemyWizardHUD;
    private AbstractWizard _wizard;

    private bool _skipIntroduction;
    private DesertLaserBackground _laserBackground;

    public SinglePlayerPuzzleGameModeIntroController(bool skipIntroduction = false) : base() {
        _skipIntroduction = skipIntroduction;
    }

    public override void Enable(string prevStateName, object data) {
        base.Enable(prevStateName, data);

        if(!_skipIntroduction) {
            if(_wizard != null) {
                WizardCastOtherAnimationEffect wizardCastOtherAnimationEffect = new WizardCastOtherAnimationEffect(true, 1f);
                wizardCastOtherAnimationEffect.SetWizardAnimationController(_wizard.animationController);
                _effectRunner.AddEffect(wizardCastOtherAnimationEffect);
            }
        }

        // The HUD is shown even when the introduction is skipped; the skip flag is passed to the
        // effect.
        if(_enemyWizardHUD != null) {
            EnemyWizardHUDShowEffect enemyWizardHUDShowEffect = new EnemyWizardHUDShowEffect(_skipIntroduction);
            enemyWizardHUDShowEffect.SetWizardHUD(_enemyWizardHUD);
            _effectRunner.AddEffect(enemyWizardHUDShowEffect);
        }

        if(!_skipIntroduction) {
            _effectRunner.AddEffect(new DelayEffect(0.5f));
        }

        if(!_skipIntroduction) {
            if(_laserBackground != null) {
                _effectRunner.AddEffect(new MoveHeightLineInEffect(_laserBackground));
            }
        } else {
            if(_laserBackground != null) {
                _laserBackground.AnimateIn(true);
            }
        }

        if(!_skipIntroduction) {
            if(_wizard != null) {
                WizardCastOtherAnimationEffect wizardCastOtherAnimationEffect = new WizardCastOtherAnimationEffect(false, 1f);
                wizardCastOtherAnimationEffect.SetWizardAnimationController(_wizard.animationController);
                _effectRunner.AddEffect(wizardCastOtherAnimationEffect);

                WizardLaughHardEffect wizardLaughHardEffect = new WizardLaughHardEffect();
                wizardLaughHardEffect.SetWizard(_wizard);
                _effectRunner.AddEffect(wizardLaughHardEffect);
            }
        }

        if(!_skipIntroduction) {
            _effectRunner.AddEffect(new DelayEffect(0.5f));
        }

        // Queued in both modes, so the countdown is always reached.
        _effectRunner.AddEffect(new DelegateEffect(_HandleIntroComplete));
    }

    public void SetWizardHUD(AbstractWizardHUD wizardHUD) {
        _enemyWizardHUD = wizardHUD;
    }

    public void SetWizard(AbstractWizard wizard) {
        _wizard = wizard;
    }

    public void SetBackgrounds(AbstractBackground[] backgrounds) {
        foreach(AbstractBackground background in backgrounds) {
            // If the array holds more than one DesertLaserBackground, the last one wins.
            if(background is DesertLaserBackground) {
                _laserBackground = background as DesertLaserBackground;
            }
        }
    }

    private void _HandleIntroComplete() {
        _stateFlowController.stateMachine.ChangeState(FlowStates.COUNTDOWN);
    }
}
