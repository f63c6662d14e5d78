/// <summary>
/// A brick pack the player can pick.
/// </summary>
public class BrickPackModel : SelectModel
{
	public string brickPackId { get; private set; }

	public BrickPackModel(string brickPackIdIn) : base(brickPackIdIn, brickPackIdIn, null)
	{
		brickPackId = brickPackIdIn;
	}
}
