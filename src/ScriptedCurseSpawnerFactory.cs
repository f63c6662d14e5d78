/// <summary>
/// Makes ScriptedCurseSpawners that cast each entry's spell when its condition on the game model
/// holds.
/// </summary>
public class ScriptedCurseSpawnerFactory : ICurseSpawnerFactory
{
	private AbstractCurseSpawnStruct[] _curseSpawnStructs;
	private bool _reUseCurses;

	public ScriptedCurseSpawnerFactory(AbstractCurseSpawnStruct[] curseSpawnStructs, bool reUseCurses)
	{
		_curseSpawnStructs = curseSpawnStructs;
		_reUseCurses = reUseCurses;
	}

	public AbstractCurseSpawner CreateCurseSpawner(GameModel gameModel)
	{
		return new ScriptedCurseSpawner(gameModel, _curseSpawnStructs, _reUseCurses);
	}
}
