/// <summary>
/// Injectable that receives an InputActionLayer through its single setter method.
/// </summary>
public interface IInputActionLayerInjectable : IInjectable
{
	void SetInputActionLayer(InputActionLayer inputActionLayer);
}
