/// <summary>
/// A local or online multiplayer mode; remembers whether its explanation was shown this session.
/// </summary>
public class MultiplayerGameModeModel : GameModeModel
{
	public bool explanationShown;

	public MultiplayerGameModeModel(string idIn, string nameIn, IGameModeFactory gameModeFactoryIn, BackgroundsFactory menuBackgroundFactoryIn, string typeIn, string explanationIdIn) : base(idIn, nameIn, gameModeFactoryIn, menuBackgroundFactoryIn, typeIn, explanationIdIn)
	{
	}
}
