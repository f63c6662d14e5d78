
/// <summary>
/// Injectable that receives health as a DataModelInt through SetHealthModel.
/// </summary>
public interface IHealthModelInjectable : IInjectable
{
	void SetHealthModel(DataModelInt healthModel);
}
