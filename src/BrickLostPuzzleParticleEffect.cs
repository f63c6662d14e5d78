/// <summary>
/// The desert brick-lost particle of the puzzle world, at the brick or the bottom of the view.
/// </summary>
public class BrickLostPuzzleParticleEffect : BrickLostParticleEffect
{
	public BrickLostPuzzleParticleEffect() : base("BRICK_LOST_EFFECT_PUZZLE", 0f)
	{
	}

	public override AbstractEffect Clone()
	{
		return new BrickLostPuzzleParticleEffect();
	}
}
