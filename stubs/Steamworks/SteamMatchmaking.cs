// Stand-in for Steamworks SteamMatchmaking: lobbies, lobby data and lobby search shared by the game processes of this machine
// (the file lobbies.json in the service's folder). Not the real library.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	/// <summary>Lobbies of this machine; members hear of entries, leaves and data changes through LobbyChatUpdate_t and LobbyDataUpdate_t.</summary>
	public static class SteamMatchmaking
	{
		private class Lobby
		{
			public ELobbyType type;
			public int maxMembers;
			public CSteamID owner;
			public List<CSteamID> members = new List<CSteamID>();
			public List<string> keys = new List<string>();
			public Dictionary<string, string> data = new Dictionary<string, string>();
		}

		private class Lobbies
		{
			public ulong next = _FIRST_LOBBY_ID;
			public Dictionary<ulong, Lobby> all = new Dictionary<ulong, Lobby>();
		}

		private class Filter
		{
			public string key;
			public string text;
			public int number;
			public bool numerical;
			public ELobbyComparison comparison;
		}

		private const ulong _FIRST_LOBBY_ID = 109775240000000001UL;
		private const string _FILE = "lobbies.json";

		private static readonly List<Filter> _filters = new List<Filter>();
		private static readonly List<CSteamID> _found = new List<CSteamID>();

		internal static void Reset()
		{
			_filters.Clear();
			_found.Clear();
		}

		/// <summary>Creates a lobby owned and entered by the local user; answers LobbyCreated_t.</summary>
		public static SteamAPICall_t CreateLobby(ELobbyType lobbyType, int maxMembers)
		{
			LobbyCreated_t result = new LobbyCreated_t();
			if (!SteamState.loggedOn)
			{
				result.m_eResult = EResult.k_EResultNoConnection;
				return CallResult<LobbyCreated_t>.Post(result);
			}
			SteamState.Shared<Lobbies>(_FILE, lobbies =>
			{
				Lobby lobby = new Lobby();
				lobby.type = lobbyType;
				lobby.maxMembers = maxMembers;
				lobby.owner = SteamState.localUser;
				lobby.members.Add(SteamState.localUser);
				result.m_ulSteamIDLobby = lobbies.next++;
				lobbies.all[result.m_ulSteamIDLobby] = lobby;
			});
			result.m_eResult = EResult.k_EResultOK;
			return CallResult<LobbyCreated_t>.Post(result);
		}

		/// <summary>Enters the lobby if it exists and has room; answers LobbyEnter_t, and the members (the local user too) get LobbyChatUpdate_t.</summary>
		public static SteamAPICall_t JoinLobby(CSteamID steamIDLobby)
		{
			LobbyEnter_t result = new LobbyEnter_t();
			result.m_ulSteamIDLobby = steamIDLobby.m_SteamID;
			result.m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseDoesntExist;
			Lobby entered = null;
			SteamState.Shared<Lobbies>(_FILE, lobbies =>
			{
				Lobby lobby;
				if (!lobbies.all.TryGetValue(steamIDLobby.m_SteamID, out lobby) || !SteamState.loggedOn)
				{
					return;
				}
				if (lobby.members.Contains(SteamState.localUser))
				{
					result.m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
				}
				else if (lobby.members.Count >= lobby.maxMembers)
				{
					result.m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseFull;
				}
				else
				{
					lobby.members.Add(SteamState.localUser);
					result.m_EChatRoomEnterResponse = (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess;
					entered = lobby;
				}
			});
			_Notify(entered, SteamState.LOBBY_CHAT, steamIDLobby);
			return CallResult<LobbyEnter_t>.Post(result);
		}

		/// <summary>
		/// The local user leaves: an empty lobby is gone, a lobby whose owner left gets the next member as
		/// owner; the members left get LobbyChatUpdate_t.
		/// </summary>
		public static void LeaveLobby(CSteamID steamIDLobby)
		{
			Lobby left = null;
			SteamState.Shared<Lobbies>(_FILE, lobbies =>
			{
				Lobby lobby;
				if (!lobbies.all.TryGetValue(steamIDLobby.m_SteamID, out lobby) || !lobby.members.Remove(SteamState.localUser))
				{
					return;
				}
				if (lobby.members.Count == 0)
				{
					lobbies.all.Remove(steamIDLobby.m_SteamID);
					return;
				}
				if (lobby.owner == SteamState.localUser)
				{
					lobby.owner = lobby.members[0];
				}
				left = lobby;
			});
			_Notify(left, SteamState.LOBBY_CHAT, steamIDLobby);
		}

		/// <summary>The local user leaves every lobby it is in (signing out).</summary>
		internal static void LeaveAll()
		{
			foreach (KeyValuePair<ulong, Lobby> lobby in SteamState.Shared<Lobbies>(_FILE).all)
			{
				if (lobby.Value.members.Contains(SteamState.localUser))
				{
					LeaveLobby(new CSteamID(lobby.Key));
				}
			}
		}

		/// <summary>Only the owner may set data; the members hear of it through LobbyDataUpdate_t.</summary>
		public static bool SetLobbyData(CSteamID steamIDLobby, string pchKey, string pchValue)
		{
			Lobby changed = null;
			SteamState.Shared<Lobbies>(_FILE, lobbies =>
			{
				Lobby lobby;
				if (!lobbies.all.TryGetValue(steamIDLobby.m_SteamID, out lobby) || lobby.owner != SteamState.localUser || pchKey == null || pchValue == null)
				{
					return;
				}
				if (!lobby.data.ContainsKey(pchKey))
				{
					lobby.keys.Add(pchKey);
				}
				lobby.data[pchKey] = pchValue;
				changed = lobby;
			});
			_Notify(changed, SteamState.LOBBY_DATA, steamIDLobby);
			return changed != null;
		}

		/// <summary>The value, or an empty string when the lobby or key is unknown.</summary>
		public static string GetLobbyData(CSteamID steamIDLobby, string pchKey)
		{
			Lobby lobby = _Get(steamIDLobby);
			string value;
			if (lobby == null || pchKey == null || !lobby.data.TryGetValue(pchKey, out value))
			{
				return string.Empty;
			}
			return value;
		}

		public static int GetLobbyDataCount(CSteamID steamIDLobby)
		{
			Lobby lobby = _Get(steamIDLobby);
			return lobby == null ? 0 : lobby.keys.Count;
		}

		/// <summary>The index-th key and value in the order they were first set, cut to the given sizes.</summary>
		public static bool GetLobbyDataByIndex(CSteamID steamIDLobby, int iLobbyData, out string pchKey, int cchKeyBufferSize, out string pchValue, int cchValueBufferSize)
		{
			pchKey = string.Empty;
			pchValue = string.Empty;
			Lobby lobby = _Get(steamIDLobby);
			if (lobby == null || iLobbyData < 0 || iLobbyData >= lobby.keys.Count)
			{
				return false;
			}
			string key = lobby.keys[iLobbyData];
			pchKey = _Cut(key, cchKeyBufferSize);
			pchValue = _Cut(lobby.data[key], cchValueBufferSize);
			return true;
		}

		public static void AddRequestLobbyListStringFilter(string pchKeyToMatch, string pchValueToMatch, ELobbyComparison eComparisonType)
		{
			Filter filter = new Filter();
			filter.key = pchKeyToMatch;
			filter.text = pchValueToMatch;
			filter.comparison = eComparisonType;
			_filters.Add(filter);
		}

		/// <summary>Keeps lobbies whose number under the key compares to nValueToMatch as asked (lobby value on the left).</summary>
		public static void AddRequestLobbyListNumericalFilter(string pchKeyToMatch, int nValueToMatch, ELobbyComparison eComparisonType)
		{
			Filter filter = new Filter();
			filter.key = pchKeyToMatch;
			filter.number = nValueToMatch;
			filter.numerical = true;
			filter.comparison = eComparisonType;
			_filters.Add(filter);
		}

		/// <summary>Searches the public lobbies with the filters added since the last search; answers LobbyMatchList_t.</summary>
		public static SteamAPICall_t RequestLobbyList()
		{
			_found.Clear();
			foreach (KeyValuePair<ulong, Lobby> lobby in SteamState.Shared<Lobbies>(_FILE).all)
			{
				if (lobby.Value.type == ELobbyType.k_ELobbyTypePublic && _filters.TrueForAll(filter => _Matches(lobby.Value, filter)))
				{
					_found.Add(new CSteamID(lobby.Key));
				}
			}
			_filters.Clear();
			LobbyMatchList_t result = new LobbyMatchList_t();
			result.m_nLobbiesMatching = (uint)_found.Count;
			return CallResult<LobbyMatchList_t>.Post(result);
		}

		/// <summary>The index-th lobby of the last search, or Nil.</summary>
		public static CSteamID GetLobbyByIndex(int iLobby)
		{
			return iLobby >= 0 && iLobby < _found.Count ? _found[iLobby] : CSteamID.Nil;
		}

		public static CSteamID GetLobbyOwner(CSteamID steamIDLobby)
		{
			Lobby lobby = _Get(steamIDLobby);
			return lobby == null ? CSteamID.Nil : lobby.owner;
		}

		/// <summary>Members are known only to a member of the lobby.</summary>
		public static int GetNumLobbyMembers(CSteamID steamIDLobby)
		{
			Lobby lobby = _Get(steamIDLobby);
			return lobby == null || !lobby.members.Contains(SteamState.localUser) ? 0 : lobby.members.Count;
		}

		public static CSteamID GetLobbyMemberByIndex(CSteamID steamIDLobby, int iMember)
		{
			Lobby lobby = _Get(steamIDLobby);
			return lobby != null && lobby.members.Contains(SteamState.localUser) && iMember >= 0 && iMember < lobby.members.Count ? lobby.members[iMember] : CSteamID.Nil;
		}

		private static Lobby _Get(CSteamID id)
		{
			Lobby lobby;
			return SteamState.Shared<Lobbies>(_FILE).all.TryGetValue(id.m_SteamID, out lobby) ? lobby : null;
		}

		/// <summary>Tells each member of a changed lobby (none when it did not change).</summary>
		private static void _Notify(Lobby lobby, byte kind, CSteamID id)
		{
			foreach (CSteamID member in lobby == null ? new List<CSteamID>() : lobby.members)
			{
				SteamState.Send(member, kind, id.m_SteamID, 0, new byte[0], 0);
			}
		}

		private static string _Cut(string text, int size)
		{
			return text.Length > size ? text.Substring(0, Math.Max(0, size)) : text;
		}

		private static bool _Matches(Lobby lobby, Filter filter)
		{
			string value;
			bool has = lobby.data.TryGetValue(filter.key, out value);
			int order;
			if (filter.numerical)
			{
				int number;
				if (!has || !int.TryParse(value, out number))
				{
					return false;
				}
				order = number.CompareTo(filter.number);
			}
			else
			{
				order = string.CompareOrdinal(has ? value : string.Empty, filter.text);
			}
			switch (filter.comparison)
			{
				case ELobbyComparison.k_ELobbyComparisonEqualToOrLessThan: return order <= 0;
				case ELobbyComparison.k_ELobbyComparisonEqualToOrGreaterThan: return order >= 0;
				default: return order == 0;
			}
		}
	}
}
