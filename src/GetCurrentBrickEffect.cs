/// <summary>
/// Puts the board's falling brick in the effect pipe as "BRICK" for the effects after it; ends at
/// once.
/// </summary>
public class GetCurrentBrickEffect : AbstractEffect, IBrickInjectable, IEffectPipeInjectable
{
	private Brick _brick;
	private EffectPipe _effectPipe;

	public GetCurrentBrickEffect() : base()
	{
	}

	public void SetBrick(Brick brick)
	{
		_brick = brick;
	}

	public void SetEffectPipe(EffectPipe effectPipe)
	{
		_effectPipe = effectPipe;
	}

	public override AbstractEffect Clone()
	{
		return new GetCurrentBrickEffect();
	}

	protected override void _Start()
	{
		_effectPipe.SetObject("BRICK", _brick);
		_CompleteAndFinish();
	}
}
