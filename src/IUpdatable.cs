/// <summary>
/// Contract for objects exposing a parameterless Update step to call.
/// </summary>
public interface IUpdatable
{
	void Update();
}
