/// <summary>
/// Injectable that receives a BrickEffectContainer instance through its single setter.
/// </summary>
public interface IBrickEffectContainerInjectable : IInjectable 
{
	void SetBrickEffectContainer(BrickEffectContainer brickEffectContainer);
}
