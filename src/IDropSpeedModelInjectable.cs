
/// <summary>
/// Injectable that receives the drop speed as a DataModelFloat.
/// </summary>
public interface IDropSpeedModelInjectable : IInjectable
{
	void SetDropSpeedModel(DataModelFloat dropSpeedModel);
}
