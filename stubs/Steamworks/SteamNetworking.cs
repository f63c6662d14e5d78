// Stand-in for Steamworks SteamNetworking: P2P packets only within the process (no sockets).
// Not the real library.
using System.Collections.Generic;

namespace Steamworks
{
	/// <summary>
	/// P2P packets between users of this process: the local user is the only one, so a packet to it
	/// lands in its own inbox; a packet to anyone else fails with P2PSessionConnectFail_t.
	/// </summary>
	public static class SteamNetworking
	{
		private struct Packet
		{
			public CSteamID sender;
			public byte[] data;
		}

		private static readonly Dictionary<int, List<Packet>> _inbox = new Dictionary<int, List<Packet>>();
		private static readonly HashSet<CSteamID> _sessions = new HashSet<CSteamID>();

		internal static void Reset()
		{
			_inbox.Clear();
			_sessions.Clear();
		}

		/// <summary>
		/// Queues the first cubData bytes for steamIDRemote on nChannel. A sender without a session
		/// raises P2PSessionRequest_t at the receiver.
		/// </summary>
		public static bool SendP2PPacket(CSteamID steamIDRemote, byte[] pubData, uint cubData, EP2PSend eP2PSendType, int nChannel)
		{
			if (!SteamState.loggedOn || pubData == null || cubData > pubData.Length)
			{
				return false;
			}
			if (steamIDRemote != SteamState.localUser)
			{
				P2PSessionConnectFail_t fail = new P2PSessionConnectFail_t();
				fail.m_steamIDRemote = steamIDRemote;
				fail.m_eP2PSessionError = (byte)EP2PSessionError.k_EP2PSessionErrorDestinationNotLoggedIn;
				Callback<P2PSessionConnectFail_t>.Post(fail);
				return true;
			}
			if (!_sessions.Contains(SteamState.localUser))
			{
				P2PSessionRequest_t request = new P2PSessionRequest_t();
				request.m_steamIDRemote = SteamState.localUser;
				Callback<P2PSessionRequest_t>.Post(request);
			}
			Packet packet = new Packet();
			packet.sender = SteamState.localUser;
			packet.data = new byte[cubData];
			System.Array.Copy(pubData, packet.data, cubData);
			_Channel(nChannel).Add(packet);
			return true;
		}

		/// <summary>Whether a packet waits on nChannel, and its size.</summary>
		public static bool IsP2PPacketAvailable(out uint pcubMsgSize, int nChannel)
		{
			List<Packet> channel = _Channel(nChannel);
			pcubMsgSize = channel.Count > 0 ? (uint)channel[0].data.Length : 0;
			return channel.Count > 0;
		}

		/// <summary>Takes the oldest packet of nChannel when it fits in cubDest.</summary>
		public static bool ReadP2PPacket(byte[] pubDest, uint cubDest, out uint pcubMsgSize, out CSteamID psteamIDRemote, int nChannel)
		{
			pcubMsgSize = 0;
			psteamIDRemote = CSteamID.Nil;
			List<Packet> channel = _Channel(nChannel);
			if (channel.Count == 0 || pubDest == null || channel[0].data.Length > cubDest || channel[0].data.Length > pubDest.Length)
			{
				return false;
			}
			Packet packet = channel[0];
			channel.RemoveAt(0);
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
			foreach (List<Packet> channel in _inbox.Values)
			{
				channel.RemoveAll(packet => packet.sender == steamIDRemote);
			}
			return _sessions.Remove(steamIDRemote);
		}

		private static List<Packet> _Channel(int channel)
		{
			List<Packet> packets;
			if (!_inbox.TryGetValue(channel, out packets))
			{
				packets = new List<Packet>();
				_inbox[channel] = packets;
			}
			return packets;
		}
	}
}
