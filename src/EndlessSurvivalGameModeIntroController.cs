using UnityEngine;

// This intro controller is specifically designed for the Endless Survival game mode.
public class EndlessSurvivalGameModeIntroController : GameModeIntroController
{
	// Constructor
	public EndlessSurvivalGameModeIntroController() : base()
    {
    }
	
	// Identify specific resources for Activity; instantiate the resources and register for pertinent data from the data model.
	public override void Enable(string prevStateName, object data)
    {
		// Call base logic.
		base.Enable(prevStateName, data);	

        // Play ambience.
        _effectRunner.AddEffect(new MusicPlayEffect("AMBIENCE_GHOSTS", "AMBIENT", 1f, false, 0f, true));

        // Go to countdown state after intro.
        _effectRunner.AddEffect(new DelegateEffect(_HandleIntroComplete));
    }

    // Called when intro has completed.
    private void _HandleIntroComplete()
    {
        // The state changes only after the ambience effect ahead of it in the runner has run.
        _stateFlowController.stateMachine.ChangeState("COUNTDOWN");
    }
}
