/// <summary>
/// Creates the flow of a cup of the given type, won at the target score.
/// </summary>
public class CupMatchFlowControllerFactory : IGameTypeFlowFactory
{
	public string cupType { get; private set; }
	public int targetScore { get; private set; }

	public CupMatchFlowControllerFactory(string cupTypeIn, int targetScoreIn)
	{
		cupType = cupTypeIn;
		targetScore = targetScoreIn;
	}

	public AbstractGameTypeFlowController CreateController(string gameType)
	{
		return new CupMatchFlowController(cupType, targetScore, gameType);
	}
}
