/// <summary>
/// Makes WorldCurseSpawners that start a curse wave every timeMin to timeMax seconds.
/// </summary>
public class WorldCurseSpawnerFactory : AbstractWorldCurseSpawnerFactory
{
	private int _timeMin;
	private int _timeMax;

	public WorldCurseSpawnerFactory(WorldCurseWaveDifficultyLevel[] curseWaveLevels, int timeMin, int timeMax, bool allowCurseEffects = true)
		: base(curseWaveLevels, allowCurseEffects)
	{
		_timeMin = timeMin;
		_timeMax = timeMax;
	}

	protected override AbstractWorldCurseSpawner _CreateWorldCurseSpawner()
	{
		return new WorldCurseSpawner(_curseWaveLevels, _timeMin, _timeMax, seed);
	}
}
