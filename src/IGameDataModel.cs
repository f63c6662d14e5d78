/// <summary>
/// Data model that is injectable and cleanable, taking GameData through SetGameData.
/// </summary>
public interface IGameDataModel : IDataModel, IInjectable, ICleanup
{
	void SetGameData(GameData gameData);
}
