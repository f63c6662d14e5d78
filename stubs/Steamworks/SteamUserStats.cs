// Stand-in for Steamworks SteamUserStats: achievements and leaderboards kept in the service's shared folder
// (stats.json, leaderboards.json), so they outlive a run and list every user of this machine. Not the real library.
using System.Collections.Generic;

namespace Steamworks
{
	/// <summary>Achievements and leaderboards of this machine's users; leaderboards honour their sort method and the upload method.</summary>
	public static class SteamUserStats
	{
		private class Board
		{
			public ELeaderboardSortMethod sortMethod;
			public List<LeaderboardEntry_t> entries = new List<LeaderboardEntry_t>();
		}

		private const string _FILE = "leaderboards.json";

		/// <summary>The boards found by this process; a handle is its index plus one.</summary>
		private static readonly List<string> _boards = new List<string>();
		private static readonly List<LeaderboardEntry_t[]> _downloads = new List<LeaderboardEntry_t[]>();
		private static readonly HashSet<string> _achievements = new HashSet<string>();
		private static bool _statsReceived;

		internal static void Reset()
		{
			_boards.Clear();
			_downloads.Clear();
			_achievements.Clear();
			_statsReceived = false;
		}

		/// <summary>False when the user is not signed in; achievements can be set only after this.</summary>
		public static bool RequestCurrentStats()
		{
			_statsReceived = SteamState.loggedOn;
			return _statsReceived;
		}

		public static bool SetAchievement(string pchName)
		{
			if (!_statsReceived || string.IsNullOrEmpty(pchName))
			{
				return false;
			}
			_achievements.Add(pchName);
			return true;
		}

		/// <summary>Keeps the achievements set so far with the user's stored ones.</summary>
		public static bool StoreStats()
		{
			if (!_statsReceived)
			{
				return false;
			}
			SteamState.Shared<Dictionary<ulong, HashSet<string>>>("stats.json", stats =>
			{
				HashSet<string> stored;
				if (!stats.TryGetValue(SteamState.localUser.m_SteamID, out stored))
				{
					stored = stats[SteamState.localUser.m_SteamID] = new HashSet<string>();
				}
				stored.UnionWith(_achievements);
			});
			return true;
		}

		/// <summary>Finds the leaderboard by name or creates it with the given sort method; answers LeaderboardFindResult_t.</summary>
		public static SteamAPICall_t FindOrCreateLeaderboard(string pchLeaderboardName, ELeaderboardSortMethod eLeaderboardSortMethod, ELeaderboardDisplayType eLeaderboardDisplayType)
		{
			LeaderboardFindResult_t result = new LeaderboardFindResult_t();
			if (SteamState.loggedOn && !string.IsNullOrEmpty(pchLeaderboardName))
			{
				SteamState.Shared<Dictionary<string, Board>>(_FILE, boards =>
				{
					if (!boards.ContainsKey(pchLeaderboardName))
					{
						boards[pchLeaderboardName] = new Board();
						boards[pchLeaderboardName].sortMethod = eLeaderboardSortMethod;
					}
				});
				if (!_boards.Contains(pchLeaderboardName))
				{
					_boards.Add(pchLeaderboardName);
				}
				result.m_hSteamLeaderboard = new SteamLeaderboard_t((ulong)_boards.IndexOf(pchLeaderboardName) + 1);
				result.m_bLeaderboardFound = 1;
			}
			return CallResult<LeaderboardFindResult_t>.Post(result);
		}

		public static string GetLeaderboardName(SteamLeaderboard_t hSteamLeaderboard)
		{
			int index = (int)hSteamLeaderboard.m_SteamLeaderboard - 1;
			return index >= 0 && index < _boards.Count ? _boards[index] : string.Empty;
		}

		/// <summary>
		/// Stores the local user's score: KeepBest keeps the old score when it ranks at least as well
		/// under the sort method, ForceUpdate always replaces it. Answers LeaderboardScoreUploaded_t.
		/// </summary>
		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
		{
			LeaderboardScoreUploaded_t result = new LeaderboardScoreUploaded_t();
			result.m_nScore = nScore;
			string name = GetLeaderboardName(hSteamLeaderboard);
			if (name.Length == 0 || !SteamState.loggedOn)
			{
				return CallResult<LeaderboardScoreUploaded_t>.Post(result);
			}
			result.m_bSuccess = 1;
			SteamState.Shared<Dictionary<string, Board>>(_FILE, boards =>
			{
				Board board = boards[name];
				int previous = board.entries.FindIndex(entry => entry.m_steamIDUser == SteamState.localUser);
				bool replace = previous < 0
					|| eLeaderboardUploadScoreMethod == ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate
					|| _Better(board, nScore, board.entries[previous].m_nScore);
				if (replace && (previous < 0 || board.entries[previous].m_nScore != nScore))
				{
					if (previous >= 0)
					{
						board.entries.RemoveAt(previous);
					}
					// Placed after every score that ranks at least as well, so earlier equal scores stay ahead.
					int at = 0;
					while (at < board.entries.Count && !_Better(board, nScore, board.entries[at].m_nScore))
					{
						at++;
					}
					LeaderboardEntry_t stored = new LeaderboardEntry_t();
					stored.m_steamIDUser = SteamState.localUser;
					stored.m_nScore = nScore;
					board.entries.Insert(at, stored);
					result.m_bScoreChanged = 1;
				}
				result.m_nGlobalRankNew = board.entries.FindIndex(entry => entry.m_steamIDUser == SteamState.localUser) + 1;
			});
			return CallResult<LeaderboardScoreUploaded_t>.Post(result);
		}

		/// <summary>
		/// Global: the ranks nRangeStart to nRangeEnd (from 1); GlobalAroundUser: the ranks from the user's
		/// rank plus nRangeStart to plus nRangeEnd (none without a user score); Friends: every entry, as every
		/// user of this machine is a friend.
		/// Answers LeaderboardScoresDownloaded_t.
		/// </summary>
		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
		{
			LeaderboardScoresDownloaded_t result = new LeaderboardScoresDownloaded_t();
			Board board = _Get(hSteamLeaderboard);
			List<LeaderboardEntry_t> picked = new List<LeaderboardEntry_t>();
			if (board != null)
			{
				int userRank = board.entries.FindIndex(entry => entry.m_steamIDUser == SteamState.localUser) + 1;
				int first = nRangeStart;
				int last = nRangeEnd;
				if (eLeaderboardDataRequest == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
				{
					first = userRank == 0 ? 1 : userRank + nRangeStart;
					last = userRank == 0 ? 0 : userRank + nRangeEnd;
				}
				for (int rank = 1; rank <= board.entries.Count; rank++)
				{
					LeaderboardEntry_t entry = board.entries[rank - 1];
					bool wanted = eLeaderboardDataRequest == ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends
						|| rank >= first && rank <= last;
					if (wanted)
					{
						entry.m_nGlobalRank = rank;
						picked.Add(entry);
					}
				}
			}
			_downloads.Add(picked.ToArray());
			result.m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t((ulong)_downloads.Count);
			result.m_cEntryCount = picked.Count;
			return CallResult<LeaderboardScoresDownloaded_t>.Post(result);
		}

		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
		{
			pLeaderboardEntry = new LeaderboardEntry_t();
			int download = (int)hSteamLeaderboardEntries.m_SteamLeaderboardEntries - 1;
			if (download < 0 || download >= _downloads.Count || index < 0 || index >= _downloads[download].Length)
			{
				return false;
			}
			pLeaderboardEntry = _downloads[download][index];
			return true;
		}

		private static Board _Get(SteamLeaderboard_t handle)
		{
			Board board;
			return SteamState.Shared<Dictionary<string, Board>>(_FILE).TryGetValue(GetLeaderboardName(handle), out board) ? board : null;
		}

		/// <summary>Whether score ranks strictly above other under the board's sort method.</summary>
		private static bool _Better(Board board, int score, int other)
		{
			return board.sortMethod == ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending ? score < other : score > other;
		}
	}
}
