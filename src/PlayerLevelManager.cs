/*
 * Maps experience to player levels from a fixed threshold table, continuing past the last entry in
 * equal steps. It also computes experience awards from finishing rank and difficulty.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayerLevelManager : Singleton<PlayerLevelManager>
{
	
	public const int EXP_WINNER_PRO = 1000;
	public const int EXP_WINNER_NORMAL = 800;
	public const int EXP_WINNER_EASY = 600;
	public const int EXP_LOSER = 100;
	public const int EXP_QUIT = -250;
	
	private List<int> _levels; // lvl => experience
	private int _maxLevel;
	private int _experienceLoop;
	
	/**
	 * Constructor
	 */
	public PlayerLevelManager()
	{
		_levels = new List<int>
		{
			0,
			500,
			2500,
			10000,
			25000,
			45000,
			75000,
			112500,
			162500,
			225000,
			300000
		};
		
		_maxLevel = _levels.Count - 1;
		// Beyond the table the last gap repeats, so 300000 minus 225000 gives 75000 experience per
		// extra level.
		_experienceLoop = _levels[_maxLevel] - _levels[_maxLevel - 1];
	}

	/**
	 * Destructor
	 */
	public override void Cleanup()
	{
		
	}
	
	/**
	 * Get the prefixed level name
	 */
	public string GetLevelName(int level)
	{
		if(level < _maxLevel)
		{
			return LanguageManager.Gets("WIZARD_LEVEL_" + level);
		}
		else
		{
			// From level 10 on, one text with a sub-level is shown, so level 10 gives sub-level 1
			// and level 12 gives 3.
			int over = level - _maxLevel;
			return Singleton<LanguageManager>.instance.GetById("WIZARD_LEVEL_MAX", new Dictionary<string, string>{{"{subLevel}", (over + 1).ToString()}});
		}
	}
	
	/**
	 * Get level by experience
	 */
	public int GetLevel(int experience)
	{
		for(int i = 0; i < _levels.Count; i++)
		{
			if(experience < _levels[i])
			{
				// The first threshold above the experience gives the level below it. For example,
				// 3000 first falls under 10000 at index 3, so it is level 2; negative experience
				// gives -1.
				return i - 1;
			}
		}
		
		int over = experience - _levels[_maxLevel];
		// Past the table, 400000 experience is 100000 over, which is one full 75000 step, so it is
		// level 11.
		return _maxLevel + Mathf.FloorToInt((float)over / (float)_experienceLoop);
	}
	
	/**
	 * Get amount of levels, including partial level by experience
	 */
	public float GetLevelWithProgress(int experience)
	{
		int curLvl = GetLevel(experience);
		
		int curXP = GetExperienceForLevel(curLvl);
		int nextXP = GetExperienceForLevel(curLvl + 1);
		
		float progress = ((float)(experience - curXP) / (float)(nextXP - curXP));
		
		return curLvl + progress;
	}
	
	/**
	 * Get amount of XP needed for level
	 */
	public int GetExperienceForLevel(int level)
	{
		if(level >= 0 && level < _levels.Count)
		{
			return _levels[level];
		}
		
		return _levels[_maxLevel] + (level - _maxLevel) * _experienceLoop;
	}
	
	/**
	 * Get the places category that the player is placed amongst
	 */
	public static int GetExperienceCategory(int ownRank, int playerCount)
	{
		// The winner gets category 0, and the others count up from last place, so rank 2 of 4
		// gives 3.
		if(ownRank == 1) return 0;
		return playerCount - ownRank + 1;
	}

	/**
	 * Get experience earned by win/loss ranking
	 */
	public static int GetExperienceEarned(int ownRank, int playerCount, string difficulty)
	{
		int award = EXP_WINNER_PRO;
		
		// Any difficulty other than EASY or NORMAL, including null, keeps the PRO award. With
		// NORMAL and 4 players, the awards are 800, 400, 200 and 100 for last place.
		if(difficulty == "EASY")
		{
			award = EXP_WINNER_EASY;
		}

		if(difficulty == "NORMAL")
		{
			award = EXP_WINNER_NORMAL;
		}

		if(ownRank == 1) return award;
		if(ownRank == playerCount) return EXP_LOSER;
		if(ownRank == playerCount - 1) return award / 4;
		if(ownRank == playerCount - 2) return award / 2;
		
		return 0;
	}
	
}
