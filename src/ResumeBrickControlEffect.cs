/// <summary>
/// Resumes the board's brick control and its falling brick; ends at once.
/// </summary>
public class ResumeBrickControlEffect : AbstractEffect, IBrickControlInjectable
{
	private BrickControl _brickControl;

	public ResumeBrickControlEffect() : base()
	{
	}

	public void SetBrickControl(BrickControl brickControl)
	{
		_brickControl = brickControl;
	}

	public override AbstractEffect Clone()
	{
		return new ResumeBrickControlEffect();
	}

	protected override void _Start()
	{
		if (_brickControl != null)
		{
			_brickControl.Resume();
		}
		_CompleteAndFinish();
	}
}
