/// <summary>
/// Injectable that receives a Brick instance through its single setter.
/// </summary>
public interface IBrickInjectable : IInjectable
{
	void SetBrick(Brick brick);
}
