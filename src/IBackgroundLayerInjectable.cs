/// <summary>
/// Injectable that receives an integer background layer through its setter.
/// </summary>
public interface IBackgroundLayerInjectable : IInjectable
{
	void SetBackgroundLayer(int backgroundLayer);
}
