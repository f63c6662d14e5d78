/// <summary>
/// Injectable that receives the finish message resource id as a string.
/// </summary>
public interface IFinishMessageResourceIdInjectable : IInjectable
{
	void SetFinishMessageResourceId(string finishMessageResourceId);
}
