using UnityEngine;

public class GameModeExplanationController : AbstractGameModeController
{
    // Create protected instance variables.
    protected EffectRunner _effectRunner;
    
	// Create private Instance Variables
    private string _explanationId;
    private string _nextState;
    private bool _skip;
    private bool _showControlsExplanation;

    /// <summary>
    /// Initialize a new instance of GameModeExplanationController.
    /// </summary>
    /// <param name="explanationIdIn">The name of the explanation object corresponding to the explanation to show.</param>
    /// <param name="showControlsExplanation">If true, show the controls explanation popup.</param>
    /// <param name="nextState">The next state to go to.</param>
    /// <param name="skip">If true, don't show the explanation.</param>
    public GameModeExplanationController(string explanationIdIn, bool showControlsExplanation, string nextState = "INTRO", bool skip = false) : base()
    {
        _effectRunner = new EffectRunner();
        _explanationId = explanationIdIn;
        _showControlsExplanation = showControlsExplanation;
        _nextState = nextState;
        _skip = skip;
    }

    // Called when controller is enabled.
    public override void Enable(string prevStateName, object data)
	{
		// Call base behaviour.
		base.Enable(prevStateName, data);

        // Show explanation.
        if (!_skip)
        {
            // Check if controls explanation should be shown.
            if (_showControlsExplanation && Singleton<ExplanationManager>.instance.explanationsEnabled)
            {
                // The popup is shown only when the global explanation setting is on, and it comes
                // before the explanation toaster.
                _effectRunner.AddEffect(new ShowPopupEffect(typeof(ControlsExplanationPopup), new object[] { _gameControllers }));
            }

            // Check if explanation toaster should be shown.
            if (_explanationId != null && Singleton<ExplanationManager>.instance.explanationsEnabled)
            {
                _effectRunner.AddEffect(new ShowExplanationEffect(_explanationId, _gameControllers));
            }
        }

        // Go to intro.
        _effectRunner.AddEffect(new DelegateEffect(_GotoIntroState));
	}

    // Release resources.
    public override void Cleanup()
    {
        _effectRunner.Cleanup();
        // Cleanup is called first, then Clear drops any effects still queued.
        _effectRunner.Clear();

        base.Cleanup();
    }

    // Goto Intro state.
    private void _GotoIntroState()
    {
        _stateFlowController.stateMachine.ChangeState(_nextState);
    }
}
