/// <summary>
/// The brick-lost trigger of the puzzle boards.
/// </summary>
public class BrickLostPuzzleEffectTrigger : BrickLostEffectTrigger
{
	public BrickLostPuzzleEffectTrigger(AbstractEffect effect) : base(effect)
	{
	}

	public override EffectTriggerListener Clone()
	{
		return new BrickLostPuzzleEffectTrigger(_effect);
	}
}
