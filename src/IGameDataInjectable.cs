/// <summary>
/// Injectable that receives a GameData instance through its single setter.
/// </summary>
public interface IGameDataInjectable : IInjectable
{
	void SetGameData(GameData gameData);
}
