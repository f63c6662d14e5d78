/// <summary>
/// Injectable that receives a BrickControl instance through its single setter.
/// </summary>
public interface IBrickControlInjectable : IInjectable
{

	void SetBrickControl(BrickControl brickControl);
}
