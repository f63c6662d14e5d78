/// <summary>
/// Base of what a brick pack does to the bricks of a board beyond their look; it is handed to the
/// board through injection.
/// </summary>
public class BrickPackBehaviour : IInjectable
{
	public BrickPackBehaviour()
	{
	}
}
