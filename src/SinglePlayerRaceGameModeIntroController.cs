/*
 * Queues the single-player race intro. The wizard flips and starts a cast, and the tower moves in.
 * The camera pans up to the target height while the finish line moves in, then pans back down.
 * Finally the wizard ends the cast, flips back and laughs before play moves to the countdown
 * state. With skipIntroduction set, only the tower move (told to skip) and an immediate
 * finish-line AnimateIn remain before the state change. Each step runs only when its wizard,
 * scenery, camera or background was injected before Enable.
 */
using UnityEngine;

public class SinglePlayerRaceGameModeIntroController : GameModeIntroController, 
    ISceneryInjectable, IZoomableCameraInjectable, IWizardInjectable, IBackgroundsInjectable {
    /// <summary>
    /// Subtracted from the target height for the pan height, clamped at zero: a target of 30 pans
    /// to 13, and a target of 12 pans to 0.
    /// </summary>
    private const float _CAMERA_OFFSET = 17;

    private TowerScenery _towerScenery;
    private ZoomableCamera _zoomableCamera;
    private DataModelFloat _targetHeightModel;
    private AbstractWizard _wizard;

    private bool _skipIntroduction;
    private FinishLineSingleBackground _finishLineBackground;

    public SinglePlayerRaceGameModeIntroController(DataModelFloat targetHeightModel, bool skipIntroduction = false) : base() {
        _skipIntroduction = skipIntroduction;
        _targetHeightModel = targetHeightModel;
    }

    public override void Enable(string prevStateName, object data) {
        base.Enable(prevStateName, data);

        if(!_skipIntroduction) {
            if(_wizard != null) {
                _effectRunner.AddEffect(new DelayEffect(0.2f));

                WizardFlipEffect wizardFlipEffect = new WizardFlipEffect();
                wizardFlipEffect.SetWizard(_wizard);
                _effectRunner.AddEffect(wizardFlipEffect);

                _effectRunner.AddEffect(new DelayEffect(0.2f));

                WizardCastOtherAnimationEffect wizardCastOtherAnimationEffect = new WizardCastOtherAnimationEffect(true, 1f);
                wizardCastOtherAnimationEffect.SetWizardAnimationController(_wizard.animationController);
                _effectRunner.AddEffect(wizardCastOtherAnimationEffect);
            }
        }

        if(_towerScenery != null) {
            // Queued in both modes; the skip flag is passed to the effect.
            _effectRunner.AddEffect(new MoveTowerInEffect(_towerScenery, _skipIntroduction));
        }

        if(!_skipIntroduction) {
            // The pan needs both a camera and a finish line; if either is missing, the finish line
            // is never moved in during a normal intro.
            if(_zoomableCamera != null && _finishLineBackground != null) {
                _effectRunner.AddEffect(new MoveCameraUpEffect(_zoomableCamera, Mathf.Max(0, _targetHeightModel.value - _CAMERA_OFFSET), true, 1.5f));
                _effectRunner.AddEffect(new DelayEffect(0.3f));
                _effectRunner.AddEffect(new MoveFinishInEffect(_finishLineBackground));
                _effectRunner.AddEffect(new DelayEffect(0.8f));
                _effectRunner.AddEffect(new MoveCameraDownEffect(_zoomableCamera, true, 0.5513262f));
            }
        } else {
            // When skipping, the finish line is shown directly during Enable, not through the
            // effect runner.
            if(_finishLineBackground != null) {
                _finishLineBackground.AnimateIn(true);
            }
        }

        if(!_skipIntroduction) {
            if(_wizard != null) {
                WizardCastOtherAnimationEffect wizardCastOtherAnimationEffect = new WizardCastOtherAnimationEffect(false, 1f);
                wizardCastOtherAnimationEffect.SetWizardAnimationController(_wizard.animationController);
                _effectRunner.AddEffect(wizardCastOtherAnimationEffect);

                _effectRunner.AddEffect(new DelayEffect(0.3f));

                WizardFlipEffect wizardFlipEffect = new WizardFlipEffect();
                wizardFlipEffect.SetWizard(_wizard);
                _effectRunner.AddEffect(wizardFlipEffect);

                WizardLaughHardEffect wizardLaughHardEffect = new WizardLaughHardEffect();
                wizardLaughHardEffect.SetWizard(_wizard);
                _effectRunner.AddEffect(wizardLaughHardEffect);
            }
        }

        if(!_skipIntroduction) {
            _effectRunner.AddEffect(new DelayEffect(0.2f));
        }

        // Queued in both modes, so the countdown is always reached.
        _effectRunner.AddEffect(new DelegateEffect(_GotoCountdownState));
    }

    public void SetScenery(Scenery[] sceneryCollection) {
        foreach(Scenery scenery in sceneryCollection) {
            if(scenery is TowerScenery) {
                // If more than one TowerScenery is present, the last one wins.
                _towerScenery = (TowerScenery)scenery;
            }
        }
    }

    public void SetZoomableCamera(ZoomableCamera zoomableCamera) {
        // Only the first injected camera is kept, and later calls are ignored.
        if(_zoomableCamera == null) {
            _zoomableCamera = zoomableCamera;
        }
    }

    public void SetWizard(AbstractWizard wizard) {
        _wizard = wizard;
    }

    public void SetBackgrounds(AbstractBackground[] backgrounds) {
        foreach(AbstractBackground background in backgrounds) {
            // If more than one FinishLineSingleBackground is present, the last one wins.
            if(background is FinishLineSingleBackground) {
                _finishLineBackground = background as FinishLineSingleBackground;
            }
        }
    }

    private void _GotoCountdownState() {
        _stateFlowController.stateMachine.ChangeState(FlowStates.COUNTDOWN);
    }
}
