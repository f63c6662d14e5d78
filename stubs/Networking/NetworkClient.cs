// Stand-in for UnityEngine.Networking.NetworkClient: a client of a server in this process (its own host's, or one on an in-process port).
// Not the real library: no sockets; the address is kept, only the port picks the server.
using System.Collections.Generic;
using System.Net;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
	/// <summary>A client: its connection to a server and its message handlers.</summary>
	public class NetworkClient
	{
		private static readonly List<NetworkClient> _allClients = new List<NetworkClient>();

		private readonly Dictionary<short, NetworkMessageDelegate> _handlers = new Dictionary<short, NetworkMessageDelegate>();
		private HostTopology _topology;
		private int _hostId = -1;

		public NetworkClient()
		{
			_allClients.Add(this);
		}

		public static List<NetworkClient> allClients
		{
			get { return _allClients; }
		}

		public NetworkConnection connection { get; private set; }

		public bool isConnected
		{
			get { return connection != null && connection.isConnected; }
		}

		/// <summary>The transport host this client receives on; -1 for a local client.</summary>
		internal int hostId
		{
			get { return _hostId; }
		}

		internal Dictionary<short, NetworkMessageDelegate> handlers
		{
			get { return _handlers; }
		}

		internal static void Reset()
		{
			_allClients.Clear();
		}

		public bool Configure(HostTopology topology)
		{
			_topology = topology;
			return true;
		}

		public void Connect(EndPoint secureTunnelEndPoint)
		{
			IPEndPoint ipEndPoint = secureTunnelEndPoint as IPEndPoint;
			Connect(ipEndPoint != null ? ipEndPoint.Address.ToString() : secureTunnelEndPoint.ToString(), ipEndPoint != null ? ipEndPoint.Port : 0);
		}

		public void Connect(MatchInfo matchInfo)
		{
			Connect(matchInfo.address, matchInfo.port);
		}

		/// <summary>Links to the server on serverPort of this process; Connect (or Disconnect on failure) arrives later.</summary>
		public void Connect(string serverIp, int serverPort)
		{
			if (_hostId >= 0)
			{
				NetworkTransport.RemoveHost(_hostId);
			}
			_hostId = NetworkTransport.AddHost(_topology, 0);
			byte error;
			NetworkConnection conn = new NetworkConnection();
			conn.hostId = _hostId;
			conn.handlers = _handlers;
			conn.connectionId = NetworkTransport.Connect(_hostId, serverIp, serverPort, 0, out error);
			connection = conn;
			NetworkLoop.Hook();
		}

		/// <summary>Makes this the host's own client, paired with the server-side connection.</summary>
		internal void ConnectLocal(NetworkConnection serverSide)
		{
			NetworkConnection conn = new NetworkConnection();
			conn.connectionId = 0;
			conn.handlers = _handlers;
			conn.localPeer = serverSide;
			conn.isConnected = true;
			serverSide.localPeer = conn;
			connection = conn;
		}

		public void RegisterHandler(short msgType, NetworkMessageDelegate handler)
		{
			_handlers[msgType] = handler;
		}

		public void RegisterHandlerSafe(short msgType, NetworkMessageDelegate handler)
		{
			_handlers[msgType] = handler;
		}

		public void UnregisterHandler(short msgType)
		{
			_handlers.Remove(msgType);
		}

		public bool Send(short msgType, MessageBase msg)
		{
			return connection != null && connection.Send(msgType, msg);
		}

		public void Disconnect()
		{
			if (connection != null)
			{
				connection.Disconnect();
			}
		}

		/// <summary>Disconnects and leaves allClients.</summary>
		public void Shutdown()
		{
			Disconnect();
			if (_hostId >= 0)
			{
				NetworkTransport.RemoveHost(_hostId);
				_hostId = -1;
			}
			_allClients.Remove(this);
		}
	}
}
