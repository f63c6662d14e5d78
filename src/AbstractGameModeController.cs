/*
 * Base class for game-mode state controllers. It collects game controllers in a list, where
 * duplicates are appended, and game models keyed by id, where adding an existing id replaces the
 * earlier model.
 */
using System.Collections.Generic;

public abstract class AbstractGameModeController : AbstractStateController, IGameModeStateController
{
	protected List<AbstractGameController> _gameControllers;
	protected Dictionary<string, GameModel> _gameModels;

	public AbstractGameModeController()
	{
		_gameControllers = new List<AbstractGameController>();
		_gameModels = new Dictionary<string, GameModel>();
	}

	public virtual void AddGameController(AbstractGameController gameController)
	{
		_gameControllers.Add(gameController);
	}

	public void AddGameModel(string id, GameModel gameModel)
	{
		_gameModels[id] = gameModel;
	}

}
