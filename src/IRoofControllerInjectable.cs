/// <summary>
/// Injectable that receives an AbstractRoofController through its single setter method.
/// </summary>
public interface IRoofControllerInjectable : IInjectable
{
	void SetRoofController(AbstractRoofController roofController);
}
