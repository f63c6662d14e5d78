/// <summary>
/// Injectable that receives the brick remove offset as a float.
/// </summary>
public interface IBrickRemoveOffsetInjectable : IInjectable {

	void SetBrickRemoveOffset(float brickRemoveOffset);
}
