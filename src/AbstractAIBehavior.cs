/// <summary>
/// Base class for computer-driven brick control. Init stores the BrickControl and subscribes the
/// rotate and horizontal-move hooks, and Cleanup unsubscribes them. Subclasses override the empty
/// hooks and Update.
/// </summary>
public abstract class AbstractAIBehavior
{
	protected BrickControl _brickControl;
	protected Brick _currentBrick;

	protected AbstractAIBehavior()
	{
	}

	public virtual void Init(BrickControl brickControl)
	{
		_brickControl = brickControl;
		_brickControl.rotated += _HandleRotated;
		_brickControl.movedHorizontal += _HandleMovedHorizontal;
	}
	
	public virtual void Cleanup() 
	{
		// Guards against Cleanup being called before Init has stored a control.
		if (_brickControl != null)
		{
			_brickControl.rotated -= _HandleRotated;
			_brickControl.movedHorizontal -= _HandleMovedHorizontal;
		}
	}

	public virtual void SetCurrentBrick(Brick brick)
	{
		_currentBrick = brick;
	}

	public virtual void Update() {}

	protected virtual void _HandleMovedHorizontal(float obj) {}

	protected virtual void _HandleRotated(Brick brick, float obj) {}
}
