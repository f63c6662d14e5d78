/// <summary>
/// Receives an integer world id through a setter, without extending IInjectable.
/// </summary>
public interface IWorldIdInjectable {
	
	void SetWorldId(int worldID);
}
