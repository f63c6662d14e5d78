// Stand-in state of the Steamworks service: what the service keeps, shared by the game processes of this machine
// (files in one folder, packets over UDP on the loopback address). Not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;

namespace Steamworks
{
	/// <summary>
	/// The service's memory. The signed-in user is user WB_STEAM_USER (1 when unset) of this machine; lobbies,
	/// leaderboards and stats are files in the folder WB_STEAM_FOLDER (a folder under the system's temp folder
	/// when unset), where each signed-in user also publishes the loopback UDP port its packets and notices reach.
	/// </summary>
	internal static class SteamState
	{
		internal const byte P2P = 0, LOBBY_CHAT = 1, LOBBY_DATA = 2, INVITE = 3;
		private const ulong _USER_ID_BASE = 76561197960265728UL;
		private const int _HEADER = 21;

		internal static readonly int userNumber = int.TryParse(Environment.GetEnvironmentVariable("WB_STEAM_USER"), out int number) && number > 0 ? number : 1;
		internal static readonly CSteamID localUser = new CSteamID(_USER_ID_BASE + (ulong)userNumber);
		internal static readonly string personaName = PersonaName(localUser);

		internal static bool loggedOn;
		internal static ulong lastCall;
		internal static readonly List<Action> pending = new List<Action>();
		internal static readonly Dictionary<Type, List<object>> callbacks = new Dictionary<Type, List<object>>();
		internal static readonly Dictionary<ulong, object> waiting = new Dictionary<ulong, object>();

		private static readonly JsonSerializerOptions _json = new JsonSerializerOptions { IncludeFields = true };
		private static UdpClient _socket;
		private static bool _exitHooked;

		internal static string folder
		{
			get { return Environment.GetEnvironmentVariable("WB_STEAM_FOLDER") ?? Path.Combine(Path.GetTempPath(), "wizard-bricks-steam"); }
		}

		/// <summary>Signs the local user out, then forgets everything but the shared files.</summary>
		internal static void Reset()
		{
			SignOut();
			lastCall = 0;
			pending.Clear();
			callbacks.Clear();
			waiting.Clear();
			SteamMatchmaking.Reset();
			SteamUserStats.Reset();
			SteamNetworking.Reset();
			SteamApps.Reset();
		}

		/// <summary>Ends an earlier session of this user (a game that ended without signing out), then opens its packet port and publishes it.</summary>
		internal static void SignIn()
		{
			SignOut();
			_socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
			Shared<Dictionary<int, int>>("users.json", users => users[userNumber] = ((IPEndPoint)_socket.Client.LocalEndPoint).Port);
			loggedOn = true;
			if (!_exitHooked)
			{
				_exitHooked = true;
				AppDomain.CurrentDomain.ProcessExit += (sender, args) => SignOut();
			}
		}

		/// <summary>The user leaves its lobbies and its port is unpublished.</summary>
		internal static void SignOut()
		{
			if (_socket == null && !Directory.Exists(folder))
			{
				return;
			}
			SteamMatchmaking.LeaveAll();
			Shared<Dictionary<int, int>>("users.json", users => users.Remove(userNumber));
			if (_socket != null)
			{
				_socket.Dispose();
				_socket = null;
			}
			loggedOn = false;
		}

		/// <summary>The users signed in on this machine.</summary>
		internal static List<CSteamID> SignedInUsers()
		{
			List<CSteamID> users = new List<CSteamID>();
			foreach (int user in Shared<Dictionary<int, int>>("users.json").Keys)
			{
				users.Add(new CSteamID(_USER_ID_BASE + (ulong)user));
			}
			return users;
		}

		/// <summary>User N of this machine is called by the system's user name, followed by N from user 2 on; anyone else has no name.</summary>
		internal static string PersonaName(CSteamID user)
		{
			ulong number = user.m_SteamID - _USER_ID_BASE;
			if (user.m_SteamID <= _USER_ID_BASE || number > int.MaxValue)
			{
				return string.Empty;
			}
			return number == 1 ? Environment.UserName : Environment.UserName + " " + number;
		}

		/// <summary>Reads a shared file (a new T when there is none) and, given a change, writes it back changed; one process at a time.</summary>
		internal static T Shared<T>(string file, Action<T> change = null) where T : new()
		{
			Directory.CreateDirectory(folder);
			using (FileStream lockFile = _Lock())
			{
				string path = Path.Combine(folder, file);
				T value = File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), _json) : new T();
				if (change != null)
				{
					change(value);
					File.WriteAllText(path, JsonSerializer.Serialize(value, _json));
				}
				return value;
			}
		}

		/// <summary>Sends a packet or notice to a signed-in user; false when the user is not signed in.</summary>
		internal static bool Send(CSteamID user, byte kind, ulong lobby, int channel, byte[] data, int size)
		{
			int port;
			if (_socket == null || !Shared<Dictionary<int, int>>("users.json").TryGetValue((int)(user.m_SteamID - _USER_ID_BASE), out port))
			{
				return false;
			}
			byte[] datagram = new byte[_HEADER + size];
			datagram[0] = kind;
			BitConverter.GetBytes(localUser.m_SteamID).CopyTo(datagram, 1);
			BitConverter.GetBytes(lobby).CopyTo(datagram, 9);
			BitConverter.GetBytes(channel).CopyTo(datagram, 17);
			Array.Copy(data, 0, datagram, _HEADER, size);
			_socket.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, port));
			return true;
		}

		/// <summary>Takes in what has arrived: packets go to the P2P inbox, notices are posted as their callbacks.</summary>
		internal static void Receive()
		{
			while (_socket != null && _socket.Available > 0)
			{
				IPEndPoint from = null;
				byte[] datagram = _socket.Receive(ref from);
				CSteamID sender = new CSteamID(BitConverter.ToUInt64(datagram, 1));
				ulong lobby = BitConverter.ToUInt64(datagram, 9);
				switch (datagram[0])
				{
					case P2P:
						byte[] data = new byte[datagram.Length - _HEADER];
						Array.Copy(datagram, _HEADER, data, 0, data.Length);
						SteamNetworking.Arrive(sender, BitConverter.ToInt32(datagram, 17), data);
						break;
					case LOBBY_CHAT:
						Callback<LobbyChatUpdate_t>.Post(new LobbyChatUpdate_t());
						break;
					case LOBBY_DATA:
						Callback<LobbyDataUpdate_t>.Post(new LobbyDataUpdate_t());
						break;
					case INVITE:
						GameLobbyJoinRequested_t request = new GameLobbyJoinRequested_t();
						request.m_steamIDLobby = new CSteamID(lobby);
						request.m_steamIDFriend = sender;
						Callback<GameLobbyJoinRequested_t>.Post(request);
						break;
				}
			}
		}

		/// <summary>The folder's lock file, held open alone; another process waits for it.</summary>
		private static FileStream _Lock()
		{
			while (true)
			{
				try
				{
					return new FileStream(Path.Combine(folder, "lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				}
				catch (IOException)
				{
					Thread.Sleep(1);
				}
			}
		}
	}
}
