/// <summary>
/// An endless leaderboard mode; remembers whether its explanation was shown this session.
/// </summary>
public class SinglePlayerLeaderboardGameModeModel : GameModeModel
{
	public bool explanationShown;

	public SinglePlayerLeaderboardGameModeModel(string idIn, string nameIn, IGameModeFactory gameModeFactoryIn, BackgroundsFactory menuBackgroundFactoryIn, string explanationIdIn = null) : base(idIn, nameIn, gameModeFactoryIn, menuBackgroundFactoryIn, null, explanationIdIn)
	{
	}
}
