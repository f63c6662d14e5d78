/*
 * Fetches leaderboard rows from Steam in two asynchronous steps. Execute looks up the board by
 * name, the lookup callback requests a range of entries, and the download callback wraps each row
 * as a SteamLeaderboardEntry and hands the array to _OnRankLoaded. Subclasses override
 * _OnRankLoaded to deliver the rows, and its return value decides whether the command finishes as
 * SUCCESS or FAILED.
 */
using UnityEngine;
using Steamworks;


/**
 * Base for commands requesting lists of scores
 */
public class AbstractSteamGetScoresCommand : AbstractCommand
{
	
	private string _leaderboardId;
	private ELeaderboardDataRequest _leaderboardDataRequest;
	private int _numScores;
	private bool _forceCap;
	/// <summary>
	/// Call-result handles are kept in fields so each pending Steam call stays referenced until its
	/// callback fires.
	/// </summary>
	private CallResult<LeaderboardFindResult_t> _leaderboardFound;
	private CallResult<LeaderboardScoresDownloaded_t> _scoresDownloaded;
	
	/**
	 * Constructor
	 */
	public AbstractSteamGetScoresCommand(string leaderboardId, ELeaderboardDataRequest leaderboardDataRequest, int numScores, bool forceCap = false) : base(null, null)
	{
		_leaderboardId = leaderboardId;
		_leaderboardDataRequest = leaderboardDataRequest;
		_numScores = numScores;
		_forceCap = forceCap;
	}

	/**
	 * Execute command
	 */
	public override void Execute()
	{
		if(SteamManager.Initialized)
		{
			_leaderboardFound = CallResult<LeaderboardFindResult_t>.Create(_HandleLeaderboardFound);
			// The lookup creates the board if it is missing, using descending numeric sorting.
			SteamAPICall_t hSteamAPICall = SteamUserStats.FindOrCreateLeaderboard(_leaderboardId, ELeaderboardSortMethod.k_ELeaderboardSortMethodDescending, ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNumeric);

			_leaderboardFound.Set(hSteamAPICall);
		}
		else
		{
			// Without an initialised Steam client the command fails at once and no request is
			// made.
			_CommandDone(FAILED, null);
		}
	}
	
	/**
	 * Handle the loaded entries
	 */
	protected virtual bool _OnRankLoaded(ILeaderboardEntry[] entries)
	{
		// Override this
		throw new System.NotSupportedException();
	}
	
	/**
	 * Handle the leaderboard being found
	 */
	private void _HandleLeaderboardFound(LeaderboardFindResult_t param, bool ioFailure)
	{
		if(param.m_bLeaderboardFound != 0 && !ioFailure)
		{
			string name = SteamUserStats.GetLeaderboardName(param.m_hSteamLeaderboard);
			
			if(name == _leaderboardId)
			{
				_scoresDownloaded = CallResult<LeaderboardScoresDownloaded_t>.Create(_HandleScoresDownloaded);
				// Entries are requested from index 0 to _numScores, and Steam reads those bounds
				// according to the request type; for example, around-user requests treat them as
				// offsets from the user's row.
				SteamAPICall_t hSteamAPICall = SteamUserStats.DownloadLeaderboardEntries(param.m_hSteamLeaderboard, _leaderboardDataRequest, 0, _numScores);
				
				_scoresDownloaded.Set(hSteamAPICall);
			}
		}
		else
		{
			Debug.LogWarning("Leaderboard " + _leaderboardId + " not found");
			_CommandDone(FAILED, null);
		}
	}
	
	/**
	 * Handle the scores list
	 */
	private void _HandleScoresDownloaded(LeaderboardScoresDownloaded_t param, bool ioFailure)
	{
		if(!ioFailure)
		{
			int amount = param.m_cEntryCount;
			
			if(_forceCap)
			{
				// Caps the array at _numScores when Steam returns more rows, so 12 returned with
				// _numScores 10 gives 10 entries.
				amount = Mathf.Min(_numScores, amount);
			}
			
			LeaderboardEntry_t[] rawEntries = new LeaderboardEntry_t[amount];
			SteamLeaderboardEntry[] entries = new SteamLeaderboardEntry[amount];
			
			for(int i = 0; i < amount; i++)
			{
				SteamUserStats.GetDownloadedLeaderboardEntry(param.m_hSteamLeaderboardEntries, i, out rawEntries[i], null, 0);
		        entries[i] = new SteamLeaderboardEntry(rawEntries[i].m_steamIDUser, rawEntries[i].m_nScore, rawEntries[i].m_nGlobalRank);
			}
			
			if(_OnRankLoaded(entries))
			{
	        	_CommandDone(SUCCESS, null);
			}
			else
			{
	        	_CommandDone(FAILED, null);
			}
		}
		else
		{
			_CommandDone(FAILED, null);
		}
	}
	
}
