/// <summary>
/// Receives an array of AbstractBackground instances through a single setter.
/// </summary>
public interface IBackgroundsInjectable
{
    void SetBackgrounds(AbstractBackground[] backgrounds);
}
