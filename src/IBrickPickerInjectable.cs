/// <summary>
/// Injectable that receives an IBrickPicker, which chooses bricks as strings.
/// </summary>
public interface IBrickPickerInjectable : IInjectable
{
	void SetBrickPicker(IBrickPicker brickPicker);
}
