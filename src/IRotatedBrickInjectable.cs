/// <summary>
/// Injectable that receives the rotated Brick through its SetRotatedBrick method.
/// </summary>
public interface IRotatedBrickInjectable : IInjectable
{
	void SetRotatedBrick(Brick brick);
}
