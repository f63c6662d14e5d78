/// <summary>
/// Local gameplay in which an AI behaviour steers the bricks. The behaviour gets the brick control
/// after base setup, updates before the base each frame, and is told about every new current brick.
/// </summary>
public class AutoBuildGamePlayController: LocalGamePlayController
{
	private AbstractAIBehavior _aiBehavior;

	public AutoBuildGamePlayController(AbstractAIBehavior aiBehavior)
		:base(true)
	{
		this._aiBehavior = aiBehavior;
	}

	protected override void _Init()
	{
		base._Init();
		this._aiBehavior.Init(this._brickControl);
	}

	public override void Disable(string nextStateName)
	{
		this._aiBehavior.Cleanup();
		this._aiBehavior = null;
		base.Disable(nextStateName);
	}

	protected override void _Update()
	{
		this._aiBehavior.Update();
		base._Update();
	}

	protected override void _HandleBrickInitialized(WorldObject worldObject)
	{
		base._HandleBrickInitialized(worldObject);
		// Rotations of the new brick no longer reach _HandleBrickRotated.
		this._currentBrick.brickRotated -= this._HandleBrickRotated;
		this._aiBehavior.SetCurrentBrick(this._currentBrick);
	}
}
