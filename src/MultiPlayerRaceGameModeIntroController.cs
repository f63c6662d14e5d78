/*
 * Plays the intro for a multiplayer race: when a finish-line background is present, every injected
 * camera pans up toward the target height and back down, and then play moves to the countdown
 * state. Cameras arrive one at a time through SetZoomableCamera and the finish line through
 * SetBackgrounds, so both must be injected before Enable queues the effects. Enable only queues
 * effects on the runner, and the last queued step is the change to FlowStates.COUNTDOWN.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiPlayerRaceGameModeIntroController : AbstractMultiPlayerGameModeIntroController, IZoomableCameraInjectable, IBackgroundsInjectable {
    /// <summary>
    /// Subtracted from the target height to get the camera's pan height, clamped at zero: a target
    /// of 50 gives 33, and a target of 10 gives 0.
    /// </summary>
    private const float _CAMERA_OFFSET = 17;

    private const float _MOVE_UP_DELAY = 0.5f;
    private const float _MOVE_UP_TIME = 0.8f;

    private const float _MOVE_DOWN_DELAY = 0.5f;
    private const float _MOVE_DOWN_TIME = 0.386f;

    private List<ZoomableCamera> _zoomableCameras;

    private DataModelFloat _targetHeightModel;

    private FinishLineBackground _finishLineBackground;

    public MultiPlayerRaceGameModeIntroController(DataModelFloat targetHeightModel, string gameType, bool skipIntroduction = false, bool skipModeTitle = false) : base(gameType, skipIntroduction, skipModeTitle) {
        // _skipIntroduction is not declared in this class; it is also passed to the base
        // constructor.
        _skipIntroduction = skipIntroduction;
        _targetHeightModel = targetHeightModel;
        _zoomableCameras = new List<ZoomableCamera>();
    }

    public override void Enable(string prevStateName, object data = null) {
        base.Enable(prevStateName, data);
        if(!_skipIntroduction) {
            // The camera pan is queued only when SetBackgrounds supplied a FinishLineBackground;
            // otherwise only the short delay and the state change remain.
            if(_finishLineBackground != null) {
                _effectRunner.AddEffect(new DelayEffect(_MOVE_UP_DELAY));
                for(int i = 0; i < _zoomableCameras.Count; ++i) {
                    // The target height is read once, when the effects are built. The third
                    // argument is true only for the last camera in the list.
                    _effectRunner.AddEffect(new MoveCameraUpEffect(_zoomableCameras[i], Mathf.Max(0, _targetHeightModel.value - _CAMERA_OFFSET), i == _zoomableCameras.Count - 1, _MOVE_UP_TIME));
                }
                _effectRunner.AddEffect(new DelayEffect(_MOVE_DOWN_DELAY));
                for(int i = 0; i < _zoomableCameras.Count; ++i) {
                    _effectRunner.AddEffect(new MoveCameraDownEffect(_zoomableCameras[i], false, _MOVE_DOWN_TIME));
                }
            }
        }
        if(!_skipIntroduction) {
            _effectRunner.AddEffect(new DelayEffect(0.2f));
        }
        // Queued whether or not the introduction is skipped, so the countdown is always reached.
        _effectRunner.AddEffect(new DelegateEffect(_GotoCountdownState));
    }

    public void SetZoomableCamera(ZoomableCamera zoomableCamera) {
        // Cameras are appended without a duplicate check, so a camera added twice gets two up and
        // two down moves.
        _zoomableCameras.Add(zoomableCamera);
    }

    public void SetBackgrounds(AbstractBackground[] backgrounds) {
        // If the array holds more than one FinishLineBackground, the last one wins; a null array
        // throws.
        foreach(AbstractBackground background in backgrounds) {
            if(background is FinishLineBackground) {
                _finishLineBackground = background as FinishLineBackground;
            }
        }
    }

    private void _GotoCountdownState() {
        _stateFlowController.stateMachine.ChangeState(FlowStates.COUNTDOWN);
    }
}
