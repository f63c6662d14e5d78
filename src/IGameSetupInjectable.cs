/// <summary>
/// Injectable that receives a GameSetupModel through its SetGameSetup method.
/// </summary>
public interface IGameSetupInjectable : IInjectable
{
	void SetGameSetup(GameSetupModel gameSetup);
}
