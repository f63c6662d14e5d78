/// <summary>
/// Play state of a remote player's board. Nothing is played here: the owner's bricks arrive over
/// the network and their NetworkBrick reports when one is spawned, placed or lost. The owner's
/// game play rule decides for its board, so none runs here.
/// </summary>
public class RemoteGamePlayController : AbstractGamePlayController
{
	public RemoteGamePlayController() : base(true)
	{
		_enableGamePlayRule = false;
	}

	/// <summary>
	/// The brick belongs to its owner, so it is not removed here when play ends.
	/// </summary>
	public override void Disable(string nextStateName)
	{
		_currentBrick = null;
		base.Disable(nextStateName);
	}

	public void SetSpawnedBrick(Brick brick)
	{
		_currentBrick = brick;
		_OnBrickSpawned(brick);
	}

	public void SetBrickPlaced(Brick brick)
	{
		if (_currentBrick == brick)
		{
			_currentBrick = null;
		}
		_OnPlaceBrick(brick);
	}

	public void SetBrickLost(Brick brick, bool countAsBrickLost)
	{
		if (_currentBrick == brick)
		{
			_currentBrick = null;
			_OnLoseCurrentBrick(brick);
		}
		if (countAsBrickLost)
		{
			_OnLoseBrick(brick);
		}
	}
}
