/// <summary>
/// Injectable that receives a BrickGuide through its single setter method.
/// </summary>
public interface IBrickGuideInjectable : IInjectable
{
	void SetBrickGuide(BrickGuide brickGuide);
}
