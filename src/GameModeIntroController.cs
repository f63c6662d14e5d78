using UnityEngine;

public class GameModeIntroController : AbstractGameModeController
{
    // Create protected instance variables.
    protected EffectRunner _effectRunner;
    
    // Constructor.
    public GameModeIntroController()
	{
        // Create effect runner.
        _effectRunner = new EffectRunner();
	}
	
	// Called when controller is enabled.
	public override void Enable(string prevStateName, object data = null)
	{
		// Call base behaviour.
		base.Enable(prevStateName, data);

        // Let game controllers know that game has started intro.
        foreach (AbstractGameController gameController in _gameControllers)
        {
            // Null entries in the list are skipped.
            if(gameController != null)
            {
                gameController.StartIntro();
            }
        }
	}

    // Cleanup.
    public override void Cleanup()
    {
        // Cleanup effect runner.
        if (_effectRunner != null)
        {
            // Unlike the other controllers, this does not call base.Cleanup. Subclasses that
            // override it call base.Cleanup, which lands here.
            _effectRunner.Cleanup();
        }
    }

	// Update contoller once per frame.
	public override void UpdateController()
	{
		// Call base logic.
        base.UpdateController();

		// Update effect runner.
		_effectRunner.Update();
	}
}
