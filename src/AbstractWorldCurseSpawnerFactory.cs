/// <summary>
/// Makes each board's world curse spawner. Every spawner of one game shares the seed, so all
/// players get the same curse waves; Reset draws a new seed for the next game.
/// </summary>
public abstract class AbstractWorldCurseSpawnerFactory : ISeedable, IResettable
{
	private static readonly System.Random _SEEDER = new System.Random();

	protected WorldCurseWaveDifficultyLevel[] _curseWaveLevels;
	private bool _allowCurseEffects;

	protected AbstractWorldCurseSpawnerFactory(WorldCurseWaveDifficultyLevel[] curseWaveLevels, bool allowCurseEffects)
	{
		_curseWaveLevels = curseWaveLevels;
		_allowCurseEffects = allowCurseEffects;
		Reset();
	}

	public int seed { get; set; }

	/// <summary>
	/// Never 0, which the spawner would take for a time-based seed.
	/// </summary>
	public void Reset()
	{
		seed = _SEEDER.Next(1, int.MaxValue);
	}

	public AbstractWorldCurseSpawner CreateWorldCurseSpawner()
	{
		AbstractWorldCurseSpawner worldCurseSpawner = _CreateWorldCurseSpawner();
		worldCurseSpawner.allowCurseEffects = _allowCurseEffects;
		return worldCurseSpawner;
	}

	protected abstract AbstractWorldCurseSpawner _CreateWorldCurseSpawner();
}
