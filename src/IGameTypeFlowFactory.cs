/// <summary>
/// Creates the match flow controller of a game type flow for the given game type.
/// </summary>
public interface IGameTypeFlowFactory
{
	AbstractGameTypeFlowController CreateController(string gameType);
}
