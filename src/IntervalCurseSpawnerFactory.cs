/// <summary>
/// Makes IntervalCurseSpawners that cast one of the spells every interval seconds.
/// </summary>
public class IntervalCurseSpawnerFactory : ICurseSpawnerFactory
{
	private float _interval;
	private string[] _spells;

	public IntervalCurseSpawnerFactory(float interval, string[] spells)
	{
		_interval = interval;
		_spells = spells;
	}

	public AbstractCurseSpawner CreateCurseSpawner(GameModel gameModel)
	{
		return new IntervalCurseSpawner(_interval, _spells, gameModel);
	}
}
