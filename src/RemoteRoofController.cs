/// <summary>
/// Roof state of a remote player's board: the winner's wizard cheers while the owner's roof piece,
/// reported by its NetworkBrick, falls and lands.
/// </summary>
public class RemoteRoofController : AbstractRoofController, IWizardInjectable
{
	private AbstractWizard _wizard;

	public RemoteRoofController(bool hideHudOnFinish = true) : base(hideHudOnFinish)
	{
	}

	public override void Enable(string prevStateName, object data = null)
	{
		if (_wizard != null)
		{
			_wizard.SetWinner();
		}
		base.Enable(prevStateName, data);
	}

	/// <summary>
	/// The roof belongs to its owner, so it is not removed here.
	/// </summary>
	public override void Disable(string nextStateName)
	{
		_currentBrick = null;
		_OnRoofPlaced();
		base.Disable(nextStateName);
	}

	public void SetWizard(AbstractWizard wizard)
	{
		_wizard = wizard;
	}

	public void SetSpawnedBrick(Brick brick)
	{
		_currentBrick = brick;
		_OnRoofSpawned(brick);
	}

	public void SetBrickPlaced(Brick brick)
	{
		if (_currentBrick == brick)
		{
			_currentBrick = null;
		}
		_OnRoofPlaced();
		_OnPlaceBrick(brick);
	}

	public void SetBrickLost(Brick brick, bool countAsBrickLost)
	{
		if (_currentBrick == brick)
		{
			_currentBrick = null;
			_OnRoofPlaced();
		}
	}
}
