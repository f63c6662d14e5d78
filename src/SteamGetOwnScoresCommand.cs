/*
 * Fetches only the current user's row from a Steam leaderboard, using an around-user request with
 * offsets 0 to 0, and passes it to the callback.
 */
using UnityEngine;
using Steamworks;

using System;

/**
 * Command for getting your own score
 */
public class SteamGetOwnScoresCommand : AbstractSteamGetScoresCommand
{
	
	private Action<ILeaderboardEntry> _resultTypedCallback;
	
	/**
	 * Constructor
	 */
	public SteamGetOwnScoresCommand(string leaderboardId, Action<ILeaderboardEntry> resultTypedCallback) : base(leaderboardId, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser, 0)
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
			// A user with no score on the board gets null instead of an entry.
			_resultTypedCallback(entries.Length == 0 ? null : entries[0]);
		}
		
		return true;
	}
}
