/// <summary>
/// Starts all its effects at once; completes when all have completed and finishes when all have
/// finished.
/// </summary>
public class ParallelEffect : AbstractCompoundEffect
{
	private int _completedCount;
	private int _finishedCount;

	public ParallelEffect(AbstractEffect[] effectsIn) : base(effectsIn)
	{
	}

	public override AbstractEffect Clone()
	{
		return new ParallelEffect(_GetClonedEffects());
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

	/// <summary>
	/// Marked instant, so the runner starts each one without waiting on the one before.
	/// </summary>
	protected override void _PreAddEffect(AbstractEffect effect)
	{
		effect.instant = true;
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
