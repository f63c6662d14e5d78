using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A board played by a local player: the floor and the player's wizard are spawned, and its states
/// are the defaults (GameIntroController, LocalGamePlayController, GameFinishRequestedController,
/// GameFinishController, LocalRoofController, GameBaskController) with the mode's
/// customStateControllers in their place where it gives them. It keeps the player's stats.
/// </summary>
public class LocalGameController : AbstractGameController
{
	/// <summary>
	/// The mode's win and loss counters, when the game type keeps them.
	/// </summary>
	public GamePlayStats gamePlayStats;

	protected string _gameType;
	private int _numActions;

	public LocalGameController(string id, string gameType)
		: base(id)
	{
		_gameType = gameType;
	}

	/// <summary>
	/// The inputs the player gave in the last play state.
	/// </summary>
	public int numActions
	{
		get { return _numActions; }
	}

	/// <summary>
	/// Writes the game's outcome into the player's stats. A ranked board has won when placed first,
	/// as its Elo, experience and result popup read it: the winning ids are the boards sent to the
	/// roof (in a race or survival every board whose countdown had ended when the host looked, in a
	/// puzzle those with most bricks). A board not ranked (a trial won) goes by the winning ids.
	/// </summary>
	public void UpdateStats(float[] towerValues, string[] winningControllerIds)
	{
		int rank = _gameModel.GetDataModel<DataModelInt>(GameModel.MATCH_RANK).value;
		bool won = rank > 0 ? rank == 1 : winningControllerIds != null && System.Array.IndexOf(winningControllerIds, id) >= 0;

		if (user != null && user.gameStats != null)
		{
			// The count first: levelComplete raises the events that carry it.
			user.gameStats.brickCount.value = _tower.brickCount;
			user.gameStats.levelWon.value = won;
			user.gameStats.levelComplete.value = true;

			// A normal race won at its own finish (not by the others leaving): its time from the start
			// of play to the win, the lowest kept.
			GameModeModel gameMode = Singleton<GameTypeAndModeManager>.instance.GetSelectModelById<GameModeModel>(_levelId);
			if (won && gameMode != null && gameMode.type == GameModeType.NORMAL && gameMode.parentWorld.type == "RACE")
			{
				float raceTime = _GetFirstStateTimestamp("WIN_REQUESTED") - _GetFirstStateTimestamp("GAME");
				if (raceTime > 0f && (user.gameStats.fastestNormalRaceTime.value == 0f || raceTime < user.gameStats.fastestNormalRaceTime.value))
				{
					user.gameStats.fastestNormalRaceTime.value = raceTime;
				}
			}
		}

		if (gamePlayStats != null)
		{
			if (won)
			{
				gamePlayStats.won.value++;
			}
			else
			{
				gamePlayStats.lost.value++;
			}
		}
	}

	protected override void _Init()
	{
		_gameWorldContainer.name = "GameWorld " + id;

		Floor floor = _floorFactory.CreateFloor(_brickContainer);
		_RegisterInitableWorldObject(floor);
		_tower.floor = floor;
		RequestWorldObject(floor, _floorFactory.resourceName, _gameWorldContainer.transform.TransformPoint(Vector3.zero), _gameWorldContainer.layer, -2);

		_wizard = _CreateWizard();
		_RegisterInitableWorldObject(_wizard);
		RequestWorldObject(_wizard, ResourceName.WIZARD_ + wizardId, _gameWorldContainer.transform.TransformPoint(Vector3.zero), _foregroundCamera.layer, -2);

		Dictionary<string, AbstractStateController> stateControllers = _CreateDefaultStateControllers();
		if (customStateControllers != null)
		{
			foreach (KeyValuePair<string, AbstractStateController> customStateController in customStateControllers)
			{
				stateControllers[customStateController.Key] = customStateController.Value;
			}
		}

		foreach (KeyValuePair<string, AbstractStateController> stateController in stateControllers)
		{
			AddStateController(stateController.Key, stateController.Value);
		}

		foreach (AbstractStateController stateController in stateControllers.Values)
		{
			if (stateController is AbstractGamePlayController)
			{
				AbstractGamePlayController gamePlayController = (AbstractGamePlayController)stateController;
				gamePlayController.worldObjectRequest -= _HandleWorldObjectRequest;
				gamePlayController.worldObjectRequest += _HandleWorldObjectRequest;
			}
			if (stateController is AbstractGameBaskController)
			{
				AbstractGameBaskController baskController = (AbstractGameBaskController)stateController;
				baskController.baskFinished -= _HandleGameFinished;
				baskController.baskFinished += _HandleGameFinished;
			}
		}

		_InitPlayerStats(_gameCount);
	}

	protected virtual AbstractWizard _CreateWizard()
	{
		return new Wizard(wizardId, _backgroundCamera.layer, _gameWorldContainer, _gameModel.GetDataModel<DataModelFloat>(_wizardHeightModelName), _gameModel.GetDataModel<DataModelFloat>(GameDataModelName.CAMERA_OFFSET), false, _allowWizardMoveDownInBask);
	}

	protected virtual Dictionary<string, AbstractStateController> _CreateDefaultStateControllers()
	{
		GameFinishRequestedController finishRequestedController = new GameFinishRequestedController();

		Dictionary<string, AbstractStateController> stateControllers = new Dictionary<string, AbstractStateController>();
		stateControllers["INTRO"] = new GameIntroController();
		stateControllers["GAME"] = new LocalGamePlayController();
		stateControllers["FINISH_REQUESTED"] = finishRequestedController;
		stateControllers["WIN_REQUESTED"] = finishRequestedController;
		stateControllers["FINISH"] = new GameFinishController();
		stateControllers["ROOF"] = new LocalRoofController(_roofResource);
		stateControllers["BASK"] = new GameBaskController();
		return stateControllers;
	}

	/// <summary>
	/// Starts the player's stats for this game.
	/// </summary>
	protected virtual void _InitPlayerStats(int numPlayers)
	{
		if (user == null || user.gameStats == null)
		{
			return;
		}

		GameStats gameStats = user.gameStats;
		// The last game's end goes before the new type is set, which would meet its won, lost or ended event again.
		// levelComplete first: clearing levelWon while a win's levelComplete is still set would meet the lost event.
		gameStats.levelComplete.value = false;
		gameStats.levelWon.value = false;
		gameStats.gameQuit.value = false;
		gameStats.brickCount.value = 0;
		gameStats.levelId.value = _levelId;
		gameStats.levelType.value = _gameType;
		gameStats.numPlayers.value = numPlayers;
	}

	protected override void _UpdateController()
	{
		base._UpdateController();

		LocalGamePlayController localGamePlayController = _currentStateController as LocalGamePlayController;
		if (localGamePlayController != null && localGamePlayController.numActions >= 0)
		{
			_numActions = localGamePlayController.numActions;
		}
	}

	protected override void _Cleanup()
	{
		foreach (AbstractStateController stateController in _stateControllers.Values)
		{
			if (stateController is AbstractGamePlayController)
			{
				(stateController as AbstractGamePlayController).worldObjectRequest -= _HandleWorldObjectRequest;
			}
			if (stateController is AbstractGameBaskController)
			{
				(stateController as AbstractGameBaskController).baskFinished -= _HandleGameFinished;
			}
		}

		base._Cleanup();
	}
}
