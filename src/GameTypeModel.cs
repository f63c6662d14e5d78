/*
 * Describes a game type with its worlds and start state, and filters those worlds and their game
 * modes by type, where the text ANY matches every world.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * Game type
 */
public class GameTypeModel : SelectModel
{
	public const string SINGLE_PLAYER = "sp";
	public const string SINGLE_PLAYER_LEADERBOARD = "splb";
	public const string MULTIPLAYER_LOCAL = "mp";
	public const string MULTIPLAYER_ONLINE = "om";
	
	public List<SelectModel> worlds { get; private set; } // World models
	public string type { get; private set; } // SP or MP
	public string startState { get; private set; } // Game start state
	
	// Constructor
	public GameTypeModel(string idIn, string typeIn, string nameIn, List<SelectModel> worldsIn, string startStateIn) : base(idIn, nameIn, null)
	{
		worlds = worldsIn;
		type = typeIn;
		startState = startStateIn;
	}
	
	// Get world types
	public WorldModel[] GetWorldsByType(string type)
	{
		List<WorldModel> ret = new List<WorldModel>();
		
		// worlds is typed as SelectModel, but this foreach casts each item to WorldModel, so every
		// entry must be a WorldModel or an InvalidCastException is thrown.
		foreach(WorldModel world in worlds)
		{
			if(world.type == type || type == "ANY")
			{
				ret.Add(world);
			}
		}
		
		return ret.ToArray();
	}
	
	// Get gamemodes from world
	public List<GameModeModel> GetGameModesForWorld(WorldModel world, string difficultyId)
	{
		List<GameModeModel> ret = new List<GameModeModel>();
		
		// A world whose type is ANY stands for all worlds, so game modes from each world are
		// merged in list order.
		if(world.type == "ANY")
		{
			foreach(WorldModel _world in worlds)
			{
				ret.AddRange(_world.GetGameModesByType(difficultyId));
			}
		}
		else
		{
			ret.AddRange(world.GetGameModesByType(difficultyId));
		}
		
		return ret;
	}
	
	// Get game modes based on world and game mode type
	public List<GameModeModel> GetGameModesByWorldAndGameModeType(string worldType, string gameModeType)
	{
		List<GameModeModel> ret = new List<GameModeModel>();
		
		foreach(WorldModel world in worlds)
		{
			if(world.type == worldType || worldType == "ANY")
			{
				// Duplicates are kept when several worlds return the same mode.
				ret.AddRange(world.GetGameModesByType(gameModeType));
			}
		}
		
		return ret;
	}
}
