using System.Collections.Generic;

/// <summary>
/// The player's board of a single-player game (trials and leaderboard): the wizard keeps to the
/// far side of the play area, and the round ends on the single-player end screen.
/// </summary>
public class SinglePlayerLocalGameController : LocalGameController
{
	public SinglePlayerLocalGameController(string id, string gameType)
		: base(id, gameType)
	{
	}

	protected override AbstractWizard _CreateWizard()
	{
		return new Wizard(wizardId, _backgroundCamera.layer, _gameWorldContainer, _gameModel.GetDataModel<DataModelFloat>(_wizardHeightModelName), _gameModel.GetDataModel<DataModelFloat>(GameDataModelName.CAMERA_OFFSET), true, _allowWizardMoveDownInBask);
	}

	protected override Dictionary<string, AbstractStateController> _CreateDefaultStateControllers()
	{
		Dictionary<string, AbstractStateController> stateControllers = base._CreateDefaultStateControllers();
		stateControllers["BASK"] = new SinglePlayerBaskController();
		return stateControllers;
	}
}
