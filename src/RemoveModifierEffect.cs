/// <summary>
/// Removes every modifier of type T from the pipe's BRICK; ends at once.
/// </summary>
public class RemoveModifierEffect<T> : AbstractEffect, IEffectPipeInjectable, IInjectable where T : AbstractBrickModifier
{
	private EffectPipe _effectPipe;

	public RemoveModifierEffect() : base()
	{
	}

	public void SetEffectPipe(EffectPipe effectPipe)
	{
		_effectPipe = effectPipe;
	}

	public override AbstractEffect Clone()
	{
		return new RemoveModifierEffect<T>();
	}

	protected override void _Start()
	{
		Brick brick = _effectPipe.GetObject<Brick>("BRICK");
		if (brick != null)
		{
			brick.RemoveModifiers<T>();
		}
		_CompleteAndFinish();
	}
}
