/// <summary>
/// Every IInjectable parameter goes through this one method, whichever interface it implements.
/// </summary>
public interface IInjector
{

	/// <summary>
	/// Inject a dependency.
	/// </summary>
	void Inject(IInjectable injectable);
}
