/// <summary>
/// Receives an AbstractGameTypeFlowController through a single setter, without extending
/// IInjectable.
/// </summary>
public interface IGameTypeFlowInjectable
{
	void SetGameTypeFlow(AbstractGameTypeFlowController gameTypeFlowController);
}
