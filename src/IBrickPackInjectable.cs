/// <summary>
/// Injectable that receives the brick pack, given as a string.
/// </summary>
public interface IBrickPackInjectable : IInjectable {

	void SetBrickPack(string brickPack);
}
