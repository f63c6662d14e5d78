/*
 * Runs a matchmaking search through NetManager, widening the Elo search range step by step.
 * Execute subscribes to NetManager's match events and starts the first search, and each no-match
 * result triggers another search with the next queued range. The command finishes on the first
 * match, or fails once the ranges run out unless it was started as a background search. Cleanup
 * removes both subscriptions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * Command for finding a new match
 */
public class FindMatchCommand : AbstractCommand
{
	private bool _regional;
	private int _localPlayerAmount;
	private int _eloScore;
	private string _selectedWorld;
	private string _selectedType;
	private string _selectedMatchType;
	private bool _backgroundSearch;
	private List<int> _eloSearchRanges;
	
	/**
	 * Constructor
	 */
	public FindMatchCommand(bool regional, int localPlayerAmount, string selectedWorld = null, string selectedType = null, string selectedMatchType = null, int eloScore = 0, bool capEloScores = true, bool backgroundSearch = false, Action<object> successCallbackIn = null, Action<object> errorCallbackIn = null) : base(successCallbackIn, errorCallbackIn)
	{
		_regional = regional;
		_localPlayerAmount = localPlayerAmount;
		_selectedWorld = selectedWorld;
		_selectedType = selectedType;
		_selectedMatchType = selectedMatchType;
		_eloScore = eloScore;
		_backgroundSearch = backgroundSearch;

		// Ranges come from remote settings. With capping, only the first eloSearchCap entries are
		// used; otherwise all entries are used plus a trailing 0. For example, ranges [100, 200,
		// 400] with cap 2 give [100, 200].
		_eloSearchRanges = new List<int>();
		int[] rs_eloSearchRanges = Singleton<SaveDataManager>.instance.GetSaveModel<RemoteSettings>("RS").eloSearchRanges;
		int rs_eloSearchCap = Singleton<SaveDataManager>.instance.GetSaveModel<RemoteSettings>("RS").eloSearchCap;

		for(int i = 0, n = capEloScores ? rs_eloSearchCap : rs_eloSearchRanges.Length; i < n; i++)
		{
			_eloSearchRanges.Add(rs_eloSearchRanges[i]);
		}

		if(!capEloScores)
		{
			_eloSearchRanges.Add(0);
		}
	}
	
	/**
	 * Destructor
	 */
	public override void Cleanup()
	{
		MonoBehaviourSingleton<NetManager>.instance.matchFound -= _HandleMatchFound;
		MonoBehaviourSingleton<NetManager>.instance.noMatchFound -= _HandleNoMatchFound;
		
		base.Cleanup();
	}

	/**
	 * Execute command
	 */
	public override void Execute()
	{
		MonoBehaviourSingleton<NetManager>.instance.matchFound += _HandleMatchFound;
		MonoBehaviourSingleton<NetManager>.instance.noMatchFound += _HandleNoMatchFound;
		
		_FindMatch();
	}
	
	/**
	 * Do the actual match search, with Elo capping 
	 */
	private void _FindMatch()
	{
		// Removing the range before searching means a later no-match moves on to the next entry
		// rather than repeating this one.
		int eloSearchRange = _eloSearchRanges[0];
		_eloSearchRanges.RemoveAt(0);

		MonoBehaviourSingleton<NetManager>.instance.FindMatch(_regional, _localPlayerAmount, _selectedWorld, _selectedType, _selectedMatchType, _eloScore, eloSearchRange);
	}

	/**
	 * We found a match!
	 */
	private void _HandleMatchFound(AbstractMatchData matchData)
	{
		_CommandDone(SUCCESS, matchData);
	}
	
	/**
	 * We found no match!
	 */
	private void _HandleNoMatchFound()
	{
		if(_eloSearchRanges.Count > 0)
		{
			_FindMatch();
		}
		else if(!_backgroundSearch)
		{
			_CommandDone(FAILED, null);
		}
	}
}
