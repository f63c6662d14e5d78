using UnityEngine;

/// <summary>
/// A player's wizard: it hovers beside its tower, following the height model through the board's
/// states, and dances around the winner's tower in the bask.
/// </summary>
public class Wizard : AbstractWizard
{
	protected DataModelFloat _heightModel;
	private DataModelFloat _cameraOffsetModel;
	private bool _singlePlayer;
	private bool _allowWizardMoveDownInBask;

	public Wizard(int id, int backgroundLayer, GameObject wizardContainer, DataModelFloat heightModel, DataModelFloat cameraOffsetModel, bool singlePlayer = false, bool allowWizardMoveDownInBask = true)
		: base(id, backgroundLayer, wizardContainer)
	{
		_heightModel = heightModel;
		_cameraOffsetModel = cameraOffsetModel;
		_singlePlayer = singlePlayer;
		_allowWizardMoveDownInBask = allowWizardMoveDownInBask;
	}

	/// <summary>
	/// Follows the board's state; states the movement has no part for keep the last one.
	/// </summary>
	public void SetState(string state)
	{
		if (movementController != null)
		{
			movementController.SetState(state);
		}
	}

	public override void SetWinner()
	{
		base.SetWinner();

		if (movementController is WizardMovementController)
		{
			(movementController as WizardMovementController).SetWizardWon();
		}
	}

	protected override void _Init()
	{
		base._Init();

		if (movementController == null)
		{
			movementController = _CreateMovementController();
		}
	}

	protected virtual AbstractWizardMovementController _CreateMovementController()
	{
		return new WizardMovementController(_gameObject, _heightModel, _cameraOffsetModel, animationController, _singlePlayer, _allowWizardMoveDownInBask);
	}
}
