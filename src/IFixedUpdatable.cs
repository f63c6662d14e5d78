/// <summary>
/// Contract for objects exposing a parameterless FixedUpdate step to call.
/// </summary>
public interface IFixedUpdatable
{
	void FixedUpdate();
}
