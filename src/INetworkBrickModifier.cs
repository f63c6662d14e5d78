/// <summary>
/// Marks a modifier that NetworkBrick sends to the other players, created there by its type name.
/// </summary>
public interface INetworkBrickModifier
{
}
