/// <summary>
/// Injectable that receives a GameStats instance through its single setter.
/// </summary>
public interface IGameStatsInjectable : IInjectable
{
	void SetGameStats(GameStats gameStats);
}
