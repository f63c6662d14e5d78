/// <summary>
/// Empties the board's effect pipe; ends at once.
/// </summary>
public class ClearEffectPipeEffect : AbstractEffect, IEffectPipeInjectable, IInjectable
{
	private EffectPipe _effectPipe;

	public ClearEffectPipeEffect() : base()
	{
	}

	public void SetEffectPipe(EffectPipe effectPipe)
	{
		_effectPipe = effectPipe;
	}

	public override AbstractEffect Clone()
	{
		return new ClearEffectPipeEffect();
	}

	protected override void _Start()
	{
		_effectPipe.Clear();
		_CompleteAndFinish();
	}
}
