/// <summary>
/// Registers game controllers, and game models keyed by a string id.
/// </summary>
public interface IGameModeStateController
{
	void AddGameController(AbstractGameController gameController);
	void AddGameModel(string id, GameModel gameModel);
}
