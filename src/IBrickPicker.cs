/// <summary>
/// Brick picker wrapper.
/// </summary>
public interface IBrickPicker
{
	/// <summary>
	/// Returns the chosen brick as a string, not as a Brick object.
	/// </summary>
	string ChooseBrick();

	void ResetBrickPicker();

	/// <summary>
	/// Returns another IBrickPicker, so callers never see the concrete type.
	/// </summary>
	IBrickPicker Clone();
}
