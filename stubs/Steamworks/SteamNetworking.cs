// Stand-in for Steamworks SteamNetworking: P2P packets between the game processes of this machine, over UDP on the
// loopback address. Not the real library.
using System.Collections.Generic;

namespace Steamworks
{
	/// <summary>
	/// P2P packets between the signed-in users of this machine. A packet from a user with no session waits, and
	/// each pump raises P2PSessionRequest_t for it, until the session is accepted; sending opens a session too.
	/// A packet to a user not signed in fails with P2PSessionConnectFail_t.
	/// </summary>
	public static class SteamNetworking
	{
		private struct Packet
		{
			public CSteamID sender;
			public int channel;
			public byte[] data;
		}

		private static readonly List<Packet> _inbox = new List<Packet>();
		private static readonly HashSet<CSteamID> _sessions = new HashSet<CSteamID>();

		internal static void Reset()
		{
			_inbox.Clear();
			_sessions.Clear();
		}

		internal static void Arrive(CSteamID sender, int channel, byte[] data)
		{
			Packet packet = new Packet();
			packet.sender = sender;
			packet.channel = channel;
			packet.data = data;
			_inbox.Add(packet);
		}

		/// <summary>Raises P2PSessionRequest_t once for each user whose packets wait for a session.</summary>
		internal static void RequestSessions()
		{
			HashSet<CSteamID> asked = new HashSet<CSteamID>();
			foreach (Packet packet in _inbox)
			{
				if (!_sessions.Contains(packet.sender) && asked.Add(packet.sender))
				{
					P2PSessionRequest_t request = new P2PSessionRequest_t();
					request.m_steamIDRemote = packet.sender;
					Callback<P2PSessionRequest_t>.Post(request);
				}
			}
		}

		/// <summary>Sends the first cubData bytes to steamIDRemote on nChannel.</summary>
		public static bool SendP2PPacket(CSteamID steamIDRemote, byte[] pubData, uint cubData, EP2PSend eP2PSendType, int nChannel)
		{
			if (!SteamState.loggedOn || pubData == null || cubData > pubData.Length)
			{
				return false;
			}
			if (!SteamState.Send(steamIDRemote, SteamState.P2P, 0, nChannel, pubData, (int)cubData))
			{
				P2PSessionConnectFail_t fail = new P2PSessionConnectFail_t();
				fail.m_steamIDRemote = steamIDRemote;
				fail.m_eP2PSessionError = (byte)EP2PSessionError.k_EP2PSessionErrorDestinationNotLoggedIn;
				Callback<P2PSessionConnectFail_t>.Post(fail);
				return true;
			}
			_sessions.Add(steamIDRemote);
			return true;
		}

		/// <summary>Whether a packet waits on nChannel, and its size.</summary>
		public static bool IsP2PPacketAvailable(out uint pcubMsgSize, int nChannel)
		{
			SteamState.Receive();
			int next = _Next(nChannel);
			pcubMsgSize = next >= 0 ? (uint)_inbox[next].data.Length : 0;
			return next >= 0;
		}

		/// <summary>Takes the oldest packet of nChannel when it fits in cubDest.</summary>
		public static bool ReadP2PPacket(byte[] pubDest, uint cubDest, out uint pcubMsgSize, out CSteamID psteamIDRemote, int nChannel)
		{
			pcubMsgSize = 0;
			psteamIDRemote = CSteamID.Nil;
			int next = _Next(nChannel);
			if (next < 0 || pubDest == null || _inbox[next].data.Length > cubDest || _inbox[next].data.Length > pubDest.Length)
			{
				return false;
			}
			Packet packet = _inbox[next];
			_inbox.RemoveAt(next);
			System.Array.Copy(packet.data, pubDest, packet.data.Length);
			pcubMsgSize = (uint)packet.data.Length;
			psteamIDRemote = packet.sender;
			return true;
		}

		public static bool AcceptP2PSessionWithUser(CSteamID steamIDRemote)
		{
			if (!SteamState.loggedOn)
			{
				return false;
			}
			_sessions.Add(steamIDRemote);
			return true;
		}

		/// <summary>Ends the session and drops the user's unread packets.</summary>
		public static bool CloseP2PSessionWithUser(CSteamID steamIDRemote)
		{
			_inbox.RemoveAll(packet => packet.sender == steamIDRemote);
			return _sessions.Remove(steamIDRemote);
		}

		/// <summary>The oldest packet on channel from a user with a session, or -1.</summary>
		private static int _Next(int channel)
		{
			return _inbox.FindIndex(packet => packet.channel == channel && _sessions.Contains(packet.sender));
		}
	}
}
