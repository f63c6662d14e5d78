/// <summary>
/// Injectable that receives a FloorFactory instance through its single setter.
/// </summary>
public interface IFloorFactoryInjectable : IInjectable
{
	void SetFloorFactory(FloorFactory floorFactory);
}
