/// <summary>
/// Contract for objects that return to a starting state through a parameterless Reset.
/// </summary>
public interface IResettable
{
	void Reset();
}
