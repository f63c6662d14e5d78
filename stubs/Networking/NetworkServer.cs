// Stand-in for UnityEngine.Networking.NetworkServer: the server of this process, listening on an in-process NetworkTransport port.
// Not the real library: no sockets; spawned objects are the same objects its local client sees, and a remote client is sent them (NetworkRemote).
using System.Collections.Generic;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.NetworkSystem;

namespace UnityEngine.Networking
{
	/// <summary>
	/// The server: its connections (index = connection id; 0 is the host's own client), its message
	/// handlers, and the objects it spawned.
	/// </summary>
	public static class NetworkServer
	{
		private static readonly List<NetworkConnection> _connections = new List<NetworkConnection>();
		private static readonly List<NetworkConnection> _localConnections = new List<NetworkConnection>();
		private static readonly Dictionary<short, NetworkMessageDelegate> _handlers = new Dictionary<short, NetworkMessageDelegate>();
		private static HostTopology _topology;
		private static uint _nextNetId = 1;

		public static bool active { get; private set; }

		public static int listenPort { get; private set; }

		public static int serverHostId { get; private set; }

		/// <summary>Connections by id; a closed one leaves a null slot.</summary>
		public static List<NetworkConnection> connections
		{
			get { return _connections; }
		}

		/// <summary>The connections of the host's own client.</summary>
		public static List<NetworkConnection> localConnections
		{
			get { return _localConnections; }
		}

		internal static void Reset()
		{
			_connections.Clear();
			_localConnections.Clear();
			_handlers.Clear();
			_topology = null;
			_nextNetId = 1;
			active = false;
			listenPort = 0;
			serverHostId = -1;
		}

		public static bool Configure(HostTopology topology)
		{
			_topology = topology;
			return true;
		}

		/// <summary>Opens the server's host on port; false when the port is taken.</summary>
		public static bool Listen(int serverPort)
		{
			int hostId = NetworkTransport.AddHost(_topology, serverPort);
			if (hostId < 0)
			{
				if (LogFilter.logError)
				{
					Debug.LogError("NetworkServer: port " + serverPort + " is in use");
				}
				return false;
			}
			serverHostId = hostId;
			listenPort = serverPort;
			active = true;
			if (_connections.Count == 0)
			{
				_connections.Add(null);
			}
			NetworkLoop.Hook();
			return true;
		}

		public static bool Listen(MatchInfo matchInfo, int listenPort)
		{
			return Listen(listenPort);
		}

		/// <summary>
		/// Turns this peer, a client of the old host, into the host: listens on port and gives the
		/// objects the old host listed for oldConnectionId to the new local client.
		/// </summary>
		public static NetworkClient BecomeHost(NetworkClient oldClient, int port, MatchInfo matchInfo, int oldConnectionId, PeerInfoMessage[] peers)
		{
			if (active || !Listen(port))
			{
				return null;
			}
			NetworkClient client = ClientScene.ConnectLocalServer();
			NetworkConnection local = _connections[0];
			if (peers != null)
			{
				foreach (PeerInfoMessage peer in peers)
				{
					if (peer.connectionId != oldConnectionId || peer.playerIds == null)
					{
						continue;
					}
					foreach (PeerInfoPlayer player in peer.playerIds)
					{
						GameObject go = ClientScene.FindLocalObject(player.netId);
						if (go == null)
						{
							continue;
						}
						if (player.playerControllerId >= 0)
						{
							AddPlayerForConnection(local, go, player.playerControllerId);
						}
						else
						{
							SpawnWithClientAuthority(go, local);
						}
					}
				}
			}
			return client;
		}

		public static void RegisterHandler(short msgType, NetworkMessageDelegate handler)
		{
			_handlers[msgType] = handler;
		}

		public static void UnregisterHandler(short msgType)
		{
			_handlers.Remove(msgType);
		}

		/// <summary>Disconnects every connection, the local ones too.</summary>
		public static void DisconnectAll()
		{
			foreach (NetworkConnection conn in _connections.ToArray())
			{
				if (conn != null)
				{
					conn.Disconnect();
				}
			}
			_connections.Clear();
			_localConnections.Clear();
		}

		/// <summary>Stops listening; handlers stay registered.</summary>
		public static void Shutdown()
		{
			DisconnectAll();
			if (active)
			{
				NetworkTransport.RemoveHost(serverHostId);
			}
			active = false;
			listenPort = 0;
			serverHostId = -1;
		}

		public static bool SendToAll(short msgType, MessageBase msg)
		{
			bool sent = true;
			foreach (NetworkConnection conn in _connections.ToArray())
			{
				if (conn != null)
				{
					sent &= conn.Send(msgType, msg);
				}
			}
			return sent;
		}

		public static void SendToClient(int connectionId, short msgType, MessageBase msg)
		{
			if (connectionId >= 0 && connectionId < _connections.Count && _connections[connectionId] != null)
			{
				_connections[connectionId].Send(msgType, msg);
			}
			else if (LogFilter.logError)
			{
				Debug.LogError("NetworkServer: no connection " + connectionId);
			}
		}

		public static GameObject FindLocalObject(NetworkInstanceId netId)
		{
			return active ? ClientScene.FindLocalObject(netId) : null;
		}

		/// <summary>Gives the object a net id; the server has authority over it.</summary>
		public static void Spawn(GameObject obj)
		{
			if (!active || obj == null)
			{
				return;
			}
			NetworkIdentity identity = NetworkIdentity.Of(obj);
			if (identity.netId.IsEmpty())
			{
				identity.netId = new NetworkInstanceId(_nextNetId++);
			}
			if (!ClientScene.objects.ContainsKey(identity.netId))
			{
				ClientScene.objects[identity.netId] = identity;
				identity.StartAsSpawned(identity.clientAuthorityOwner == null);
				NetworkRemote.Spawned(identity);
			}
		}

		public static bool SpawnWithClientAuthority(GameObject obj, NetworkConnection conn)
		{
			if (!active || obj == null || conn == null)
			{
				return false;
			}
			NetworkIdentity identity = NetworkIdentity.Of(obj);
			identity.clientAuthorityOwner = conn;
			identity.connectionToClient = conn;
			Spawn(obj);
			conn.clientOwnedObjects.Add(identity.netId);
			identity.SetAuthority(_localConnections.Contains(conn));
			if (NetworkIdentity.clientAuthorityCallback != null)
			{
				NetworkIdentity.clientAuthorityCallback(conn, identity, true);
			}
			return true;
		}

		/// <summary>The asset id is the one the object was made from.</summary>
		public static bool SpawnWithClientAuthority(GameObject obj, NetworkHash128 assetId, NetworkConnection conn)
		{
			if (obj != null)
			{
				NetworkIdentity.Of(obj).assetId = assetId;
			}
			return SpawnWithClientAuthority(obj, conn);
		}

		/// <summary>Makes player the player object playerControllerId of conn, and spawns it.</summary>
		public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
		{
			if (!active || conn == null || player == null)
			{
				return false;
			}
			NetworkRemote.Ready(conn);
			NetworkIdentity identity = NetworkIdentity.Of(player);
			identity.playerControllerId = playerControllerId;
			identity.clientAuthorityOwner = conn;
			identity.connectionToClient = conn;
			PlayerController controller = new PlayerController(player, playerControllerId, identity);
			conn.playerControllers.Add(controller);
			Spawn(player);
			conn.clientOwnedObjects.Add(identity.netId);
			bool local = _localConnections.Contains(conn);
			if (local)
			{
				ClientScene.localPlayers.Add(controller);
			}
			identity.SetLocalPlayer(local);
			identity.SetAuthority(local);
			return true;
		}

		/// <summary>Unspawns the object on the server and its clients and destroys it.</summary>
		public static void Destroy(GameObject obj)
		{
			if (obj == null)
			{
				return;
			}
			NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
			if (identity != null)
			{
				ClientScene.objects.Remove(identity.netId);
				NetworkRemote.Destroyed(identity.netId);
				if (identity.clientAuthorityOwner != null)
				{
					identity.clientAuthorityOwner.clientOwnedObjects.Remove(identity.netId);
				}
			}
			Object.Destroy(obj);
		}

		internal static Dictionary<short, NetworkMessageDelegate> handlers
		{
			get { return _handlers; }
		}

		/// <summary>Adds a server-side connection under its id.</summary>
		internal static void AddConnection(NetworkConnection conn)
		{
			while (_connections.Count <= conn.connectionId)
			{
				_connections.Add(null);
			}
			_connections[conn.connectionId] = conn;
		}

		/// <summary>Frees a closed connection's slot.</summary>
		internal static void RemoveConnection(NetworkConnection conn)
		{
			int index = _connections.IndexOf(conn);
			if (index >= 0)
			{
				_connections[index] = null;
			}
			_localConnections.Remove(conn);
		}

		/// <summary>The server-side connection of a transport link.</summary>
		internal static NetworkConnection FindTransportConnection(int connectionId)
		{
			foreach (NetworkConnection conn in _connections)
			{
				if (conn != null && conn.localPeer == null && conn.connectionId == connectionId)
				{
					return conn;
				}
			}
			return null;
		}
	}
}
