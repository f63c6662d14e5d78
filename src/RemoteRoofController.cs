/// <summary>
/// Roof state of a remote player's board: the owner's roof piece, reported by its NetworkBrick,
/// falls and lands. Its wizard is named winner by the game's win, as a puzzle's losers come here too.
/// </summary>
public class RemoteRoofController : AbstractRoofController
{
	public RemoteRoofController(bool hideHudOnFinish = true) : base(hideHudOnFinish)
	{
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
