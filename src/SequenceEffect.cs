/// <summary>
/// Runs its effects one after another; completes when all have completed and finishes when all
/// have finished. With handleInjection the injectors reach each effect just before it starts.
/// </summary>
public class SequenceEffect : AbstractCompoundEffect
{
	private int _completedCount;
	private int _finishedCount;

	public SequenceEffect(AbstractEffect[] effectsIn, bool handleInjectionIn = true) : base(effectsIn, false, null, handleInjectionIn)
	{
	}

	public override AbstractEffect Clone()
	{
		return new SequenceEffect(_GetClonedEffects(), handleInjection);
	}

	protected override void _Start()
	{
		_completedCount = 0;
		_finishedCount = 0;

		base._Start();

		if (effects.Length == 0)
		{
			_CompleteAndFinish();
		}
	}

	protected override void _HandleEffectComplete(AbstractEffect effect)
	{
		_completedCount++;
		if (_completedCount == effects.Length)
		{
			_OnComplete();
		}
	}

	protected override void _HandleEffectFinish(AbstractEffect effect)
	{
		_finishedCount++;
		if (_finishedCount == effects.Length)
		{
			_OnFinish();
		}
	}
}
