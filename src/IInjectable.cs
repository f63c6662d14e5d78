/// <summary>
/// Marks an object an IInjector can hand its dependencies to.
/// </summary>
public interface IInjectable
{
}
