/*
 * Backs the Leaderboard base with Steam. Each protected hook throws if the Steam client is not
 * initialised. If the user is signed in, it queues a Steam command on SteamManager with the
 * matching base handler as its callback; otherwise it reports NOT_LOGGED_IN to the matching error
 * handler. The get methods return true only when a command was queued.
 */
using UnityEngine;
using Steamworks;
using System;

/**
 * Leaderboard
 */
public class SteamLeaderboard : Leaderboard
{
	/**
	 * Constructor
	 */
	public SteamLeaderboard(string leaderboardId, int defaultScore, bool higherIsBetter = true, bool overwriteWithNew = false) : base(leaderboardId, defaultScore, higherIsBetter, overwriteWithNew) {}
	
	/**
	 * Register a new score to leaderboard
	 */
	protected override void _RegisterScore(IUser user, float score)
	{
		if(SteamManager.Initialized)
		{
			if(SteamUser.BLoggedOn())
			{
				// Sorting and upload behaviour follow the board's higherIsBetter and
				// overwriteWithNew settings, and the command sends the score to Steam as an int.
				SteamManager.Instance.AddCommand(new SteamRegisterScoreCommand(id, score, _higherIsBetter, _overwriteWithNew, _HandleScoreSaved), false);
			}
			else
			{
				_HandleScoreSaveError("NOT_LOGGED_IN");
				Debug.Log("Unable to submit score. Signed in: " + SteamUser.BLoggedOn());
			}
		}
		else
		{
			throw new Exception("SteamManager not initialised");
		}
	}
	
	/**
	 * Get scores from leaderboard
	 */
	protected override bool _GetScores(IUser user, int scoreCount, LeaderboardType type)
	{
		if(SteamManager.Initialized)
		{
			if(SteamUser.BLoggedOn())
			{
				// Global rows are fetched with scoreCount as the end index and are capped at
				// scoreCount by SteamGetScoresCommand.
				SteamManager.Instance.AddCommand(new SteamGetScoresCommand(id, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, scoreCount, _HandleScoresLoaded), false);
				return true;
			}
			else
			{
				_HandleScoresLoadError("NOT_LOGGED_IN");
				Debug.Log("Unable to get score. Signed in: " + SteamUser.BLoggedOn());
			}
		}
		else
		{
			throw new Exception("SteamManager not initialised");
		}
		
		return false;
	}
	
	/**
	 * Get friends only scores
	 */
	protected override bool _GetFriendScores(IUser user, int scoreCount)
	{
		if(SteamManager.Initialized)
		{
			if(SteamUser.BLoggedOn())
			{
				// A friends request returns only the user and their friends, so fewer than
				// scoreCount rows may come back.
				SteamManager.Instance.AddCommand(new SteamGetScoresCommand(id, ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends, scoreCount, _HandleFriendScoresLoaded), false);
				return true;
			}
			else
			{
				_HandleFriendScoresLoadError("NOT_LOGGED_IN");
				Debug.Log("Unable to get score. Signed in: " + SteamUser.BLoggedOn());
			}
		}
		else
		{
			throw new Exception("SteamManager not initialised");
		}
		
		return false;
	}
	
	/**
	 * Get own score
	 */
	protected override bool _GetOwnScore(IUser user)
	{
		if(SteamManager.Initialized)
		{
			if(SteamUser.BLoggedOn())
			{
				SteamManager.Instance.AddCommand(new SteamGetOwnScoresCommand(id, _HandleOwnScoreLoaded), false);
				return true;
			}
			else
			{
				_HandleOwnScoreLoadError("NOT_LOGGED_IN");
				Debug.Log("Unable to get score. Signed in: " + SteamUser.BLoggedOn());
			}
		}
		else
		{
			throw new Exception("SteamManager not initialised");
		}
		
		return false;
	}
}
