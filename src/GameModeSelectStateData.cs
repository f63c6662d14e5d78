/*
 * Carries the mode select stats, a flag allowing cups and the game setup as one object, with every
 * value set only in the constructor.
 */
using UnityEngine;

public class GameModeSelectStateData
{
	public bool allowCup{get; private set;}
	public ModeSelectStats modeSelectStats{get; private set;}
	public GameSetupData gameSetupData{get; private set;}

	public GameModeSelectStateData(ModeSelectStats modeSelectStatsIn, bool allowCupIn, GameSetupData gameSetupDataIn)
	{
		allowCup = allowCupIn;
		modeSelectStats = modeSelectStatsIn;
		gameSetupData = gameSetupDataIn;
	}
}
