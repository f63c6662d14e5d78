/// <summary>
/// Creates the flow of a single match: online or local by the game type.
/// </summary>
public class SingleMatchFlowFactory : IGameTypeFlowFactory
{
	public AbstractGameTypeFlowController CreateController(string gameType)
	{
		if (gameType == "MULTIPLAYER_ONLINE")
		{
			return new SingleOnlineMatchFlowController();
		}
		return new SingleLocalMatchFlowController();
	}
}
