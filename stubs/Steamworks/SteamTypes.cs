// Stand-in for the Steamworks ids, handles, enums and callback structs the game reads.
// Not the real library: a small replacement written from the game's calls.
using System;

namespace Steamworks
{
	/// <summary>A user or lobby id.</summary>
	public struct CSteamID : IEquatable<CSteamID>
	{
		public static readonly CSteamID Nil = new CSteamID();

		public ulong m_SteamID;

		public CSteamID(ulong id)
		{
			m_SteamID = id;
		}

		public bool Equals(CSteamID other) { return m_SteamID == other.m_SteamID; }
		public override bool Equals(object obj) { return obj is CSteamID && Equals((CSteamID)obj); }
		public override int GetHashCode() { return m_SteamID.GetHashCode(); }
		public override string ToString() { return m_SteamID.ToString(); }
		public static bool operator ==(CSteamID a, CSteamID b) { return a.m_SteamID == b.m_SteamID; }
		public static bool operator !=(CSteamID a, CSteamID b) { return a.m_SteamID != b.m_SteamID; }
	}

	/// <summary>Handle of an asynchronous call; its result arrives through a CallResult.</summary>
	public struct SteamAPICall_t
	{
		public ulong m_SteamAPICall;

		/// <summary>
		/// Internal in this stub, so game code cannot build a call handle from a number;
		/// Steamworks.NET makes this constructor public, as it does for the two leaderboard handles
		/// below.
		/// </summary>
		internal SteamAPICall_t(ulong value)
		{
			m_SteamAPICall = value;
		}
	}

	/// <summary>Handle of a leaderboard.</summary>
	public struct SteamLeaderboard_t
	{
		public ulong m_SteamLeaderboard;

		internal SteamLeaderboard_t(ulong value)
		{
			m_SteamLeaderboard = value;
		}
	}

	/// <summary>Handle of a downloaded set of leaderboard entries.</summary>
	public struct SteamLeaderboardEntries_t
	{
		public ulong m_SteamLeaderboardEntries;

		internal SteamLeaderboardEntries_t(ulong value)
		{
			m_SteamLeaderboardEntries = value;
		}
	}

	/// <summary>Id of an application or a downloadable pack.</summary>
	public struct AppId_t
	{
		public uint m_AppId;

		public AppId_t(uint value)
		{
			m_AppId = value;
		}
	}

	public enum EResult
	{
		k_EResultOK = 1,
		k_EResultNoConnection = 3,
		k_EResultAdministratorOK = 46
	}

	public enum ELobbyType
	{
		k_ELobbyTypePrivate = 0,
		k_ELobbyTypePublic = 2
	}

	/// <summary>
	/// Only three comparisons here; Steamworks.NET also has LessThan, GreaterThan and NotEqual.
	/// </summary>
	public enum ELobbyComparison
	{
		k_ELobbyComparisonEqualToOrLessThan = -2,
		k_ELobbyComparisonEqual = 0,
		k_ELobbyComparisonEqualToOrGreaterThan = 2
	}

	public enum EChatRoomEnterResponse
	{
		k_EChatRoomEnterResponseSuccess = 1,
		k_EChatRoomEnterResponseDoesntExist = 2,
		k_EChatRoomEnterResponseFull = 4
	}

	public enum ELeaderboardSortMethod
	{
		k_ELeaderboardSortMethodAscending = 1,
		k_ELeaderboardSortMethodDescending = 2
	}

	public enum ELeaderboardDisplayType
	{
		k_ELeaderboardDisplayTypeNumeric = 1
	}

	public enum ELeaderboardUploadScoreMethod
	{
		k_ELeaderboardUploadScoreMethodKeepBest = 1,
		k_ELeaderboardUploadScoreMethodForceUpdate = 2
	}

	public enum ELeaderboardDataRequest
	{
		k_ELeaderboardDataRequestGlobal = 0,
		k_ELeaderboardDataRequestGlobalAroundUser = 1,
		k_ELeaderboardDataRequestFriends = 2
	}

	public enum EOverlayToStoreFlag
	{
		k_EOverlayToStoreFlag_None = 0
	}

	public enum EP2PSend
	{
		k_EP2PSendReliable = 2
	}

	public enum EP2PSessionError
	{
		k_EP2PSessionErrorDestinationNotLoggedIn = 3
	}

	public struct SteamServersConnected_t { }

	public struct SteamServersDisconnected_t { }

	public struct SteamServerConnectFailure_t
	{
		public EResult m_eResult;
	}

	public struct LobbyCreated_t
	{
		public EResult m_eResult;
		public ulong m_ulSteamIDLobby;
	}

	public struct LobbyMatchList_t
	{
		public uint m_nLobbiesMatching;
	}

	/// <summary>
	/// Steamworks.NET also carries m_rgfChatPermissions and m_bLocked, which this stub omits.
	/// </summary>
	public struct LobbyEnter_t
	{
		public ulong m_ulSteamIDLobby;
		public uint m_EChatRoomEnterResponse;
	}

	/// <summary>A member joined or left a lobby.</summary>
	public struct LobbyChatUpdate_t { }

	/// <summary>A lobby's data changed.</summary>
	public struct LobbyDataUpdate_t { }

	public struct LeaderboardFindResult_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public byte m_bLeaderboardFound;
	}

	public struct LeaderboardScoresDownloaded_t
	{
		public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
		public int m_cEntryCount;
	}

	/// <summary>
	/// The real struct also holds m_hSteamLeaderboard and m_nGlobalRankPrevious.
	/// </summary>
	public struct LeaderboardScoreUploaded_t
	{
		public byte m_bSuccess;
		public int m_nScore;
		public byte m_bScoreChanged;
		public int m_nGlobalRankNew;
	}

	/// <summary>
	/// Steamworks.NET also has m_cDetails and m_hUGC here.
	/// </summary>
	public struct LeaderboardEntry_t
	{
		public CSteamID m_steamIDUser;
		public int m_nGlobalRank;
		public int m_nScore;
	}

	public struct P2PSessionRequest_t
	{
		public CSteamID m_steamIDRemote;
	}

	public struct P2PSessionConnectFail_t
	{
		public CSteamID m_steamIDRemote;
		public byte m_eP2PSessionError;
	}

	public struct PersonaStateChange_t
	{
		public ulong m_ulSteamID;
	}

	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	/// <summary>A friend invited the user to a lobby (picked in the overlay's invite dialog).</summary>
	public struct GameLobbyJoinRequested_t
	{
		public CSteamID m_steamIDLobby;
		public CSteamID m_steamIDFriend;
	}
}
