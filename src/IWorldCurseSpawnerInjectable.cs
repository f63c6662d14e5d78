/// <summary>
/// Injectable that receives an AbstractWorldCurseSpawner through its single setter.
/// </summary>
public interface IWorldCurseSpawnerInjectable : IInjectable
{
	void SetWorldCurseSpawner(AbstractWorldCurseSpawner worldCurseSpawner);
}
