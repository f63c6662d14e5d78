/// <summary>
/// Injectable that receives an integer foreground layer through its setter.
/// </summary>
public interface IForegroundLayerInjectable : IInjectable
{
	void SetForegroundLayer(int foregroundLayer);
}
