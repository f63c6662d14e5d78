/// <summary>
/// The galaxy pack's behaviour: its look lives in the pack's brick graphics, so it changes nothing
/// more.
/// </summary>
public class GalaxyBrickPackBehaviour : BrickPackBehaviour
{
}
