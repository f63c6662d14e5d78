/// <summary>
/// Pauses the board's brick control and its falling brick; ends at once.
/// </summary>
public class PauseBrickControlEffect : AbstractEffect, IBrickControlInjectable
{
	protected BrickControl _brickControl;

	public PauseBrickControlEffect() : base()
	{
	}

	public void SetBrickControl(BrickControl brickControl)
	{
		_brickControl = brickControl;
	}

	public override AbstractEffect Clone()
	{
		return new PauseBrickControlEffect();
	}

	protected override void _Start()
	{
		if (_brickControl != null)
		{
			_brickControl.Pause();
		}
		_CompleteAndFinish();
	}
}
