/// <summary>
/// Single Cleanup method, extended by the manager, command and data-model contracts here.
/// </summary>
public interface ICleanup
{
	void Cleanup();
}
