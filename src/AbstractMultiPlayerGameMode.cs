/*
 * Base for multiplayer modes. It sets a default spell caster and registers explanation, play and
 * end state controllers; the play and end controllers share the highest and lowest tower models.
 * It also gives each board's model empty spell strings and those same tower models. Online, the
 * host turns each board's requested state into a board end or a mode end. Countdown handlers
 * switch a board's brick spawning off while a countdown runs and back on when the countdown
 * aborts, unless the mode has already ended.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public abstract class AbstractMultiPlayerGameMode : AbstractGameMode
{
	public bool skipModeTitle;

	protected AbstractCompoundCondition _endCondition;

	public AbstractMultiPlayerGameMode() : base()
	{
	}

	protected override void _Init()
	{
		_spellCaster = new DefaultSpellCaster();
	}

	protected override void _InitStateControllers()
	{
		// The controls flag is read before the explanation controller is built, because that
		// controller takes it as an argument. Subclasses that register their own explanation
		// controller reuse this field.
		_showControls = Singleton<ExplanationManager>.instance.GetShowMultiplayerControls();
		// After the explanation the mode moves on to the COUNTDOWN state, which subclasses
		// register.
		AddStateController("EXPLANATION", new GameModeExplanationController(_explanationId, _showControls, "COUNTDOWN", skipExplanation));
		AddStateController("PLAY", new MultiPlayerGameModePlayController(_highestTowerModel, _lowestTowerModel, _dropSpeedController)); 
		AddStateController("END", new MultiPlayerGameModeEndController(_highestTowerModel, _lowestTowerModel)); 
	}

	/// <summary>
	/// Online the host ends boards and the mode here, from every board's state at one time: a board
	/// that asked to finish ends, those that asked to win win.
	/// </summary>
	protected override void _HandleGameStates(Dictionary<AbstractGameController, string> gameStates)
	{
		List<string> winners = new List<string>();
		foreach (KeyValuePair<AbstractGameController, string> gameState in gameStates)
		{
			// Boards that asked to finish are ended inside the loop as they are met. The mode end
			// waits until after the loop and happens once.
			if (gameState.Value == "FINISH_REQUESTED")
			{
				_OnGameEnd(gameState.Key.id);
			}
			else if (gameState.Value == "WIN_REQUESTED")
			{
				winners.Add(gameState.Key.id);
			}
		}
		// Every board that asked to win in the same call is passed together, so two boards asking
		// at once share the win.
		if (winners.Count > 0)
		{
			_OnGameModeEnd(winners.ToArray());
		}
	}

	protected override void _FillGameModel(GameModel gameModel, AbstractGameController gameController)
	{
		base._FillGameModel(gameModel, gameController);

		IDataModel spellModel = new DataModelString(false);
		gameModel.AddDataModel("SPELL", spellModel);
		gameModel.AddDataModel("SPELL_DARK", new DataModelString(false));
		gameModel.AddDataModel("SPELL_DARK_PREVIEW", new DataModelString(false));

		gameModel.AddDataModel("HIGHEST_TOWER", _highestTowerModel);
		gameModel.AddDataModel("LOWEST_TOWER", _lowestTowerModel);
	}

	protected virtual void _HandleCountDownAborted(AbstractGameController gameController)
	{
		// Re-enabling is skipped once the mode has ended, so an aborted countdown does not restart
		// spawning on a finished game.
		if(!_gameModeEnded) {
			gameController.brickSpawningActive = true;
		}
	}

	protected virtual void _HandleCountDownStarted(AbstractGameController gameController)
	{
		gameController.brickSpawningActive = false;
	}

}
