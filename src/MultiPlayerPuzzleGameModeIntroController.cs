/// <summary>
/// Adds the laser background's height line to the multiplayer intro. Unless the introduction is
/// skipped, it queues a half-second delay, the line's move-in effect and another delay; a skipped
/// intro shows the background at once through AnimateIn(true). Either way the last queued effect
/// switches the state machine to COUNTDOWN.
/// </summary>
internal class MultiPlayerPuzzleGameModeIntroController : AbstractMultiPlayerGameModeIntroController, IBackgroundsInjectable {
    private DesertMultiplayerLaserBackground _laserBackground;

	public MultiPlayerPuzzleGameModeIntroController(string gameType, bool skipIntroduction=false, bool skipModeTitle=false) : base(gameType, skipIntroduction, skipModeTitle) {
        _skipIntroduction = skipIntroduction;
	}

	public override void Enable(string prevStateName, object data=null) {
        base.Enable(prevStateName, data);

        if (!_skipIntroduction) {
            _effectRunner.AddEffect(new DelayEffect(0.5f));
        }

        if (!_skipIntroduction) {
            if (_laserBackground != null) {
                _effectRunner.AddEffect(new MoveHeightLineInEffect(_laserBackground));
            }
        }
        else {
            if (_laserBackground != null) {
                _laserBackground.AnimateIn(true);
            }
        }

        if (!_skipIntroduction) {
		    _effectRunner.AddEffect(new DelayEffect(0.5f));
        }
		_effectRunner.AddEffect(new DelegateEffect(_HandleIntroComplete));
	}

    public void SetBackgrounds(AbstractBackground[] backgrounds) {
        foreach (AbstractBackground background in backgrounds) {
            // If several laser backgrounds are passed, the last one in the array is kept.
            if (background is DesertMultiplayerLaserBackground) {
                _laserBackground = background as DesertMultiplayerLaserBackground;
            }
        }
    }

	private void _HandleIntroComplete() {
		((StateMachineFlowController)_stateFlowController).stateMachine.ChangeState(HomeostasisStateMachine.COUNTDOWN);
	}
}
