/*
 * Fetches up to numScores rows of the given request type, always capped at numScores, and hands
 * the whole array to the callback.
 */
using UnityEngine;
using Steamworks;

using System;

/**
 * Command for getting lists of scores
 */
public class SteamGetScoresCommand : AbstractSteamGetScoresCommand
{
	
	private Action<ILeaderboardEntry[]> _resultTypedCallback;
	
	/**
	 * Constructor
	 */
	public SteamGetScoresCommand(string leaderboardId, ELeaderboardDataRequest leaderboardDataRequest, int numScores, Action<ILeaderboardEntry[]> resultTypedCallback) : base(leaderboardId, leaderboardDataRequest, numScores, true)
	{
		_resultTypedCallback = resultTypedCallback;
	}
	
	/**
	 * Handle return of scores
	 */
	protected override bool _OnRankLoaded(ILeaderboardEntry[] entries)
	{
		if(_resultTypedCallback != null)
		{
			_resultTypedCallback(entries);
		}
		
		// This always reports success, even with no callback or no rows.
		return true;
	}
}
