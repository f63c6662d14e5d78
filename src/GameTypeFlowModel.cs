/// <summary>
/// A way to play a series of matches (quick match, cups), offered in the mode select when
/// selectable.
/// </summary>
public class GameTypeFlowModel : SelectModel
{
	public IGameTypeFlowFactory factory { get; private set; }
	public bool selectable { get; private set; }

	/// <summary>
	/// An unlocked flow is one the player can select.
	/// </summary>
	public GameTypeFlowModel(IGameTypeFlowFactory factoryIn, string idIn, bool unlocked) : base(idIn, idIn, null)
	{
		factory = factoryIn;
		selectable = unlocked;
	}
}
