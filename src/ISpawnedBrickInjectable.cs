/// <summary>
/// Injectable that receives the spawned Brick through its SetSpawnedBrick method.
/// </summary>
public interface ISpawnedBrickInjectable : IInjectable {

	void SetSpawnedBrick(Brick brick);
}
