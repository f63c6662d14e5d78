/// <summary>
/// Builds an AbstractCurseSpawner for the given GameModel instance.
/// </summary>
public interface ICurseSpawnerFactory
{
	AbstractCurseSpawner CreateCurseSpawner(GameModel gameModel);
}
