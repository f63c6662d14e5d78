using UnityEngine;
using DG.Tweening;

// This intro controller is specifically designed for the Endless Race game mode.
public class EndlessRaceGameModeIntroController : GameModeIntroController
{
    // Constants.
    private const float _INTRO_TIME = 1f;
    
    // Create private Instance Variables.
    DataModelFloat _pacerHeightModel;

	// Constructor
	public EndlessRaceGameModeIntroController() : base()
    {
    }

    // Get and set the pacer height on game model via properties.
    private float _pacerHeight
    {
        // Every read and write goes straight to the PACER_HEIGHT model; there is no local copy.
        get { return _GetPacerHeight(); }
        set { _SetPacerHeight(value); }
    }

	// Release resources.
	public override void Cleanup()
	{
        // Kill tweens for this object.
        DoTweenUtil.CleanupTweens(this);

		// Call base logic.
		base.Cleanup();
	}

	// Identify specific resources for Activity; instantiate the resources and register for pertinent data from the data model.
	public override void Enable(string prevStateName, object data)
    {
		// Call base logic.
		base.Enable(prevStateName, data);

        // Get pacer height model.
        GameModel model = _gameModels[_gameControllers[0].id];
        // The model must be fetched before the property is used below, since the property reads
        // this field.
        _pacerHeightModel = model.GetDataModel<DataModelFloat>("PACER_HEIGHT");

        // Get final pacer height.
        float finalPacerHeight = _pacerHeight;

        // Move pacer to -15.
        _pacerHeight = -15f;

        // Move pacer back up.
        DoTweenUtil.AddTween(this, DOTween.To(() => _pacerHeight, x => _pacerHeight = x, finalPacerHeight, _INTRO_TIME).SetEase(Ease.InOutSine).OnComplete(_HandlePacerShowCompleted));
    }

    // Called when pacer has completed showing.
    private void _HandlePacerShowCompleted()
    {
        _stateFlowController.stateMachine.ChangeState("COUNTDOWN");
    }

    // Return pacer height.
    private float _GetPacerHeight()
    {
        return _pacerHeightModel.value;
    }

    // Set pacer height.
    private void _SetPacerHeight(float value)
    {
        _pacerHeightModel.value = value;
    }
}
