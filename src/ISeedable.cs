/// <summary>
/// The interface for implementing seeds.
/// </summary>
public interface ISeedable
{
    /// <summary>
    /// Both the getter and the setter are public, so holders can reseed at any time.
    /// </summary>
    int seed { set; get; }

}
