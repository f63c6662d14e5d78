/*
 * Uploads one score to a Steam leaderboard in two asynchronous steps. Execute finds or creates the
 * board with the configured sort order, the lookup callback uploads the score, and the upload
 * callback finishes the command. When Steam reports that the stored score changed, the handler
 * receives an entry built from the current user and the new global rank.
 */
using UnityEngine;
using Steamworks;

using System;

/**
 * Registers a new score on the leaderboard
 */
public class SteamRegisterScoreCommand : AbstractCommand
{
	private string _leaderboardId;
	private float _score;
	private Action<ILeaderboardEntry> _scoreRegisteredHandler;
	private ELeaderboardSortMethod _sortingMethod;
	private ELeaderboardUploadScoreMethod _uploadMethod;
	private CallResult<LeaderboardFindResult_t> _leaderboardFoundOrCreated;
	private CallResult<LeaderboardScoreUploaded_t> _leaderboardScoreUploaded;
	
	/**
	 * Constructor
	 */
	public SteamRegisterScoreCommand(string leaderboardID, float score, bool higherIsBetter = true, bool overwriteWithNew = false, Action<ILeaderboardEntry> scoreRegisteredHandler = null) : base(null, null)
	{
		_leaderboardId = leaderboardID;
		_score = score;
		_scoreRegisteredHandler = scoreRegisteredHandler;
		// higherIsBetter picks descending sorting, otherwise ascending, and it only matters when
		// this call creates the board.
		_sortingMethod = higherIsBetter ? ELeaderboardSortMethod.k_ELeaderboardSortMethodDescending : ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending;
		// overwriteWithNew forces the new score even if it is worse; otherwise Steam keeps the
		// better of the old and new scores.
		_uploadMethod = overwriteWithNew ? ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate : ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest;
	}
	
	/**
	 * Execute command
	 */
	public override void Execute()
	{
		if(SteamManager.Initialized)
		{
			_leaderboardFoundOrCreated = CallResult<LeaderboardFindResult_t>.Create(_HandleLeaderboardFoundOrCreated);
			SteamAPICall_t hSteamAPICall = SteamUserStats.FindOrCreateLeaderboard(_leaderboardId, _sortingMethod, ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNumeric);
		
			_leaderboardFoundOrCreated.Set(hSteamAPICall);
		}
		else
		{
			_CommandDone(FAILED, null);
		}
	}
	
	/**
	 * Score saved, call handler
	 */
	private void _OnScoreSaved(ILeaderboardEntry entry)
	{
		if(_scoreRegisteredHandler != null)
		{
			_scoreRegisteredHandler(entry);
		}
	}
	
	/**
	 * Handle the leaderboard being created
	 */
	private void _HandleLeaderboardFoundOrCreated(LeaderboardFindResult_t param, bool ioFailure)
	{
		if(param.m_bLeaderboardFound != 0 && !ioFailure)
		{
			string name = SteamUserStats.GetLeaderboardName(param.m_hSteamLeaderboard);
			if(name == _leaderboardId)
			{
				_leaderboardScoreUploaded = CallResult<LeaderboardScoreUploaded_t>.Create(_HandleScoreUploaded);
				// The float score is truncated toward zero for upload, so 12.7 is sent as 12, and
				// no extra detail data is attached.
				SteamAPICall_t hSteamAPICall = SteamUserStats.UploadLeaderboardScore(param.m_hSteamLeaderboard, _uploadMethod, (int)_score, null, 0);
				
				_leaderboardScoreUploaded.Set(hSteamAPICall);
			}
		}
		else
		{
			Debug.LogWarning("Leaderboard " + _leaderboardId + " not found");
			_CommandDone(FAILED, null);
		}
	}
	
	/**
	 * Save the score
	 */
	private void _HandleScoreUploaded(LeaderboardScoreUploaded_t param, bool ioFailure)
	{
		if(param.m_bSuccess == 1)
		{
			// With keep-best, a score that does not beat the stored one leaves m_bScoreChanged at
			// 0; the command still succeeds, but the handler is not called.
			if(param.m_bScoreChanged != 0)
			{
				_OnScoreSaved(new LeaderboardEntry(MonoBehaviourSingleton<UserManager>.instance.currentUser.id, MonoBehaviourSingleton<UserManager>.instance.currentUser.name, param.m_nScore, 0, (int)param.m_nGlobalRankNew));
				_CommandDone(SUCCESS, null);
			}
			else
			{
				_CommandDone(SUCCESS, null);
			}
		}
		else
		{
			_CommandDone(FAILED, null);
		}
	}
}
