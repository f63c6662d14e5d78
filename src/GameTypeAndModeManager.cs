/*
 * Central registry of game types and game type flows. Game types form a three-level tree: each
 * GameTypeModel holds worlds, and each WorldModel holds game modes (levels). Every lookup walks
 * this tree depth-first and returns the first match. The progress helpers read only the
 * single-player part of the tree. The medal count is the number of completed modes, and it decides
 * which worlds get their locked modes unlocked.
 */
using System.Collections.Generic;

public class GameTypeAndModeManager : Singleton<GameTypeAndModeManager>
{
	
	public List<SelectModel> gameTypes { get; private set; }//game types in array usually will have game world and game modes properties nexted into them..ie GameType="SingPlayer" --> World="Elements" --> GameModes="Earth, Wind, Water, Fire"
	public List<SelectModel> gameTypeFlows { get; private set; }
	
	public GameTypeAndModeManager()
	{
		gameTypes = new List<SelectModel>();
		gameTypeFlows = new List<SelectModel>();
	}
	
	public void RegisterGameType(GameTypeModel gameType)
	{
		gameTypes.Add(gameType);
	}
	
	/// <summary>
	/// Checks each game type, then each of its worlds, then each world's modes, returning the first
	/// whose id matches and whose runtime type is T. With no match it returns default(T), which is
	/// null for these reference types.
	/// </summary>
	public T GetSelectModelById<T>(string ID) where T : SelectModel
	{
		foreach (SelectModel model in gameTypes) {
			if (model is GameTypeModel) {
				if ((model as GameTypeModel).id == ID && model is T) {
					return (T)model;
				}
				foreach (SelectModel gameWorldModelAbstract in (model as GameTypeModel).worlds) {
					if (gameWorldModelAbstract.id == ID && gameWorldModelAbstract is T) {
						return (T)gameWorldModelAbstract;
					}
					foreach (SelectModel abstractGameMode in (gameWorldModelAbstract as WorldModel).gameModes) {
						if (abstractGameMode.id == ID && abstractGameMode is T) {
							return (T)abstractGameMode;
						}
					}
				}
			}
		}
		return default(T);
	}
	
	/// <summary>
	/// Returns the mode after ID in its world, or the first mode of the next world in the same game
	/// type. For example, with worlds [a, b] and [c], b gives c. c gives null, and so does a next
	/// world that has no modes.
	/// </summary>
	public GameModeModel GetNextGameModeModelById(string ID)
	{
		foreach (SelectModel model in gameTypes) {
			if (model is GameTypeModel) {
				for (int i = 0; i < (model as GameTypeModel).worlds.Count; i++)
				{
					SelectModel gameWorldModelAbstract = (model as GameTypeModel).worlds[i];
					for (int j = 0; j < (gameWorldModelAbstract as WorldModel).gameModes.Count; j++)
					{
						SelectModel abstractGameMode = (gameWorldModelAbstract as WorldModel).gameModes[j];
						if (abstractGameMode.id == ID)
						{
							if (j + 1 < (gameWorldModelAbstract as WorldModel).gameModes.Count)
							{
								return (GameModeModel)(gameWorldModelAbstract as WorldModel).gameModes[j + 1];
							}
							else if (i + 1 < (model as GameTypeModel).worlds.Count)
							{
								WorldModel nextWorldModel = (model as GameTypeModel).worlds[i + 1] as WorldModel;
								if (nextWorldModel.gameModes == null || nextWorldModel.gameModes.Count == 0)
								{
									return null;
								}
								return (GameModeModel)nextWorldModel.gameModes[0];
							}
						}
					}
				}
			}
		}
		return null;
	}
	
	public WorldModel GetNextGameWorldModelById(string ID)
	{
		foreach (SelectModel model in gameTypes) {
			if (model is GameTypeModel) {
				for (int i = 0; i < (model as GameTypeModel).worlds.Count; i++)
				{
					SelectModel gameWorldModelAbstract = (model as GameTypeModel).worlds[i];
					if (gameWorldModelAbstract.id == ID)
					{
						// For the last world the search continues and ends in null; the next world
						// is only ever taken from the same game type.
						if (i + 1 < (model as GameTypeModel).worlds.Count) {
							return (WorldModel)(model as GameTypeModel).worlds[i + 1];
						}
					}
				}
			}
		}
		return null;
	}
	
	public void UnlockLevelsCurrentUser()
	{
		// Worlds whose medalCost is at or below the count get every LOCKED mode unlocked. For
		// example, 3 completed modes with world costs 0, 3 and 5 open the first two worlds.
		int medalCost = GetMedalCountCurrentUser();
		foreach (SelectModel model in gameTypes)
		{
			if ((model as GameTypeModel).type == "SINGLE_PLAYER") {
				foreach (WorldModel gameTypeWorldModel in (model as GameTypeModel).worlds) {
					if (medalCost >= gameTypeWorldModel.medalCost) {
						for (int i = 0; i < gameTypeWorldModel.gameModes.Count; i++) {
							AbstractSinglePlayerGameModeModel gameMode = gameTypeWorldModel.gameModes[i] as AbstractSinglePlayerGameModeModel;
							// States are compared by their enum name as a string.
							if (gameMode.progressModel != null && gameMode.progressModel.state.value == SinglePlayerGameModeProgressState.LOCKED.ToString()) {
								gameMode.UnlockLevel();
							}
						}
					}
				}
			}
		}
	}

	public int GetMedalCountCurrentUser()
	{
		int numCount = 0;
		foreach (SelectModel model in gameTypes)
		{
			if ((model as GameTypeModel).type == "SINGLE_PLAYER") {
				foreach (WorldModel gameTypeWorldModel in (model as GameTypeModel).worlds) {
					for (int i = 0; i < gameTypeWorldModel.gameModes.Count; i++) {
						AbstractSinglePlayerGameModeModel gameMode = gameTypeWorldModel.gameModes[i] as AbstractSinglePlayerGameModeModel;
						// Modes without a progress model are skipped here, as in
						// UnlockLevelsCurrentUser.
						if (gameMode.progressModel != null && gameMode.progressModel.state.value == SinglePlayerGameModeProgressState.COMPLETED.ToString()) {
							numCount++;
						}
					}
				}
			}
		}
		return numCount;
	}
	
	public GameTypeModel GetGameTypeByType(string type)
	{
		foreach (SelectModel model in gameTypes)
		{
			if ((model as GameTypeModel).type == type) {
				return (model as GameTypeModel);
			}
		}
		return null;
	}
	
	/// <summary>
	/// Counts all single-player modes, completed or not, which gives the number of medals
	/// available.
	/// </summary>
	public int GetNumMedals() {
		int numMedals = 0;
		foreach (SelectModel model in gameTypes)
		{
			if ((model as GameTypeModel).type == "SINGLE_PLAYER") {
				foreach (WorldModel gameTypeWorldModel in (model as GameTypeModel).worlds) {
					numMedals += gameTypeWorldModel.gameModes.Count;
				}
			}
		}
		return numMedals;
	}

	public int GetWorldIndexByLevelID(string levelID) {
		foreach (SelectModel model in gameTypes) {
			// The index is the world's position within its own game type, searched across all
			// types, or -1 when no mode has that id.
			for (int i = 0; i < (model as GameTypeModel).worlds.Count; i++) {
				SelectModel gameWorldModelAbstract = (model as GameTypeModel).worlds[i];
				foreach (SelectModel gameModeAbstract in (gameWorldModelAbstract as WorldModel).gameModes) {
					if (gameModeAbstract.id == levelID) {
						return i;
					}
				}
			}
		}
		return -1;
	}

	public int GetLevelIndexByLevelID(string levelID) {
		foreach (SelectModel model in gameTypes) {
			foreach (WorldModel gameWorldModelAbstract in (model as GameTypeModel).worlds) {
				// Returns the mode's position within its own world, so levels in different worlds
				// can share an index; returns -1 if not found.
				for (int j = 0; j < gameWorldModelAbstract.gameModes.Count; j++) {
					if (gameWorldModelAbstract.gameModes[j].id == levelID) {
						return j;
					}
				}
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Same lookup as GetGameTypeByType.
	/// </summary>
	public GameTypeModel GetGameTypeModelByType(string type)
	{
		foreach (SelectModel model in gameTypes)
		{
			if ((model as GameTypeModel).type == type)
			{
				return (model as GameTypeModel);
			}
		}
		return null;
	}
	
	public void RegisterGameTypeFlow(GameTypeFlowModel flowModel)
	{
		gameTypeFlows.Add(flowModel);
	}
	
	public GameTypeFlowModel GetGameTypeFlowModelById(string id)
	{
		// Flows are a flat list kept separate from the game type tree, and they are matched by id
		// alone.
		foreach (SelectModel flowModelAbstract in gameTypeFlows)
		{
			if (flowModelAbstract.id == id)
			{
				return (GameTypeFlowModel)flowModelAbstract;
			}
		}
		return null;
	}
}
