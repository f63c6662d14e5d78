/// <summary>
/// A wizard the player can pick.
/// </summary>
public class CharacterModel : SelectModel
{
	public int wizardId { get; private set; }

	public CharacterModel(int wizardIdIn) : base(wizardIdIn.ToString(), wizardIdIn.ToString(), null)
	{
		wizardId = wizardIdIn;
	}
}
