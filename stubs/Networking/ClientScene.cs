// Stand-in for UnityEngine.Networking.ClientScene: the client's view of spawned objects, players and prefabs.
// Not the real library: in one process the client sees the very objects the server spawned; a remote client makes them from spawn messages.
using System.Collections.Generic;
using UnityEngine.Networking.NetworkSystem;

namespace UnityEngine.Networking
{
	/// <summary>Spawned objects by net id, the local players, the registered prefabs and spawn handlers.</summary>
	public static class ClientScene
	{
		private static readonly Dictionary<NetworkInstanceId, NetworkIdentity> _objects = new Dictionary<NetworkInstanceId, NetworkIdentity>();
		private static readonly List<PlayerController> _localPlayers = new List<PlayerController>();
		private static readonly Dictionary<NetworkHash128, GameObject> _prefabs = new Dictionary<NetworkHash128, GameObject>();
		private static readonly Dictionary<NetworkHash128, SpawnDelegate> _spawnHandlers = new Dictionary<NetworkHash128, SpawnDelegate>();
		private static readonly Dictionary<NetworkHash128, UnSpawnDelegate> _unspawnHandlers = new Dictionary<NetworkHash128, UnSpawnDelegate>();
		private static int _reconnectId = -1;
		private static PeerInfoMessage[] _peers;

		public static Dictionary<NetworkInstanceId, NetworkIdentity> objects
		{
			get { return _objects; }
		}

		public static List<PlayerController> localPlayers
		{
			get { return _localPlayers; }
		}

		internal static void Reset()
		{
			_objects.Clear();
			_localPlayers.Clear();
			_prefabs.Clear();
			_spawnHandlers.Clear();
			_unspawnHandlers.Clear();
			_reconnectId = -1;
			_peers = null;
		}

		/// <summary>
		/// Asks the server for player object playerControllerId; after a host change (a reconnect id
		/// is set) it asks for the player it had instead.
		/// </summary>
		public static bool AddPlayer(NetworkConnection readyConn, short playerControllerId)
		{
			if (readyConn == null)
			{
				return false;
			}
			if (_reconnectId != -1 && _peers != null)
			{
				foreach (PeerInfoMessage peer in _peers)
				{
					if (peer.connectionId != _reconnectId || peer.playerIds == null)
					{
						continue;
					}
					foreach (PeerInfoPlayer player in peer.playerIds)
					{
						if (player.playerControllerId == playerControllerId)
						{
							ReconnectMessage reconnect = new ReconnectMessage();
							reconnect.oldConnectionId = _reconnectId;
							reconnect.playerControllerId = playerControllerId;
							reconnect.netId = player.netId;
							return readyConn.Send(MsgType.ReconnectPlayer, reconnect);
						}
					}
				}
			}
			AddPlayerMessage message = new AddPlayerMessage();
			message.playerControllerId = playerControllerId;
			return readyConn.Send(MsgType.AddPlayer, message);
		}

		/// <summary>Makes the host's own client; server and client hear Connect on the next frame.</summary>
		public static NetworkClient ConnectLocalServer()
		{
			NetworkConnection serverSide = new NetworkConnection();
			serverSide.connectionId = 0;
			serverSide.handlers = NetworkServer.handlers;
			serverSide.isServerSide = true;
			serverSide.isConnected = true;
			NetworkServer.AddConnection(serverSide);
			NetworkServer.localConnections.Add(serverSide);
			NetworkClient client = new NetworkClient();
			client.ConnectLocal(serverSide);
			NetworkLoop.QueueConnect(serverSide);
			NetworkLoop.QueueConnect(client.connection);
			NetworkLoop.Hook();
			return client;
		}

		/// <summary>Destroys every spawned object.</summary>
		public static void DestroyAllClientObjects()
		{
			foreach (NetworkIdentity identity in new List<NetworkIdentity>(_objects.Values))
			{
				if (identity != null)
				{
					Object.Destroy(identity.gameObject);
				}
			}
			_objects.Clear();
		}

		public static GameObject FindLocalObject(NetworkInstanceId netId)
		{
			NetworkIdentity identity;
			return _objects.TryGetValue(netId, out identity) && identity != null ? identity.gameObject : null;
		}

		public static void RegisterPrefab(GameObject prefab)
		{
			NetworkIdentity identity = NetworkIdentity.Of(prefab);
			if (!identity.assetId.IsValid())
			{
				identity.assetId = NetworkHash128.FromName(prefab.name);
			}
			_prefabs[identity.assetId] = prefab;
		}

		public static void RegisterPrefab(GameObject prefab, SpawnDelegate spawnHandler, UnSpawnDelegate unspawnHandler)
		{
			RegisterPrefab(prefab);
			RegisterSpawnHandler(NetworkIdentity.Of(prefab).assetId, spawnHandler, unspawnHandler);
		}

		public static void RegisterSpawnHandler(NetworkHash128 assetId, SpawnDelegate spawnHandler, UnSpawnDelegate unspawnHandler)
		{
			_spawnHandlers[assetId] = spawnHandler;
			_unspawnHandlers[assetId] = unspawnHandler;
		}

		/// <summary>
		/// A remote client makes a spawned object (NetworkRemote's spawn message) from its asset id's
		/// spawn handler or registered prefab, with the server's [SyncVar] values; an object it owns gets
		/// authority, and its player object is a local player.
		/// </summary>
		internal static void SpawnRemote(NetworkConnection conn, NetworkReader reader)
		{
			NetworkInstanceId netId = reader.ReadNetworkId();
			NetworkHash128 assetId = NetworkHash128.Read(reader);
			Vector3 position = (Vector3)NetworkRemote.ReadValue(reader, typeof(Vector3));
			Quaternion rotation = (Quaternion)NetworkRemote.ReadValue(reader, typeof(Quaternion));
			Vector3 scale = (Vector3)NetworkRemote.ReadValue(reader, typeof(Vector3));
			bool owned = reader.ReadBoolean();
			short playerControllerId = reader.ReadInt16();
			SpawnDelegate handler;
			GameObject prefab;
			GameObject go = null;
			if (_spawnHandlers.TryGetValue(assetId, out handler))
			{
				go = handler(position, assetId);
			}
			else if (_prefabs.TryGetValue(assetId, out prefab))
			{
				go = Object.Instantiate(prefab, position, rotation);
			}
			if (go == null)
			{
				Debug.LogError("ClientScene: no prefab or spawn handler for asset " + assetId + " (net id " + netId + ")");
				return;
			}
			go.transform.rotation = rotation;
			go.transform.localScale = scale;
			NetworkIdentity identity = NetworkIdentity.Of(go);
			identity.netId = netId;
			identity.assetId = assetId;
			identity.playerControllerId = playerControllerId;
			NetworkRemote.ReadSyncVars(identity, reader, false);
			_objects[netId] = identity;
			identity.StartAsSpawned(false);
			if (playerControllerId >= 0)
			{
				PlayerController controller = new PlayerController(go, playerControllerId, identity);
				_localPlayers.Add(controller);
				conn.playerControllers.Add(controller);
				identity.SetLocalPlayer(true);
			}
			identity.SetAuthority(owned);
		}

		/// <summary>A remote client unspawns an object: its unspawn handler takes it, or it is destroyed.</summary>
		internal static void DestroyRemote(NetworkInstanceId netId)
		{
			NetworkIdentity identity;
			if (!_objects.TryGetValue(netId, out identity) || identity == null)
			{
				return;
			}
			_objects.Remove(netId);
			UnSpawnDelegate unspawn;
			if (_unspawnHandlers.TryGetValue(identity.assetId, out unspawn))
			{
				unspawn(identity.gameObject);
			}
			else
			{
				Object.Destroy(identity.gameObject);
			}
		}

		/// <summary>Set after a host change: AddPlayer then asks for the player this peer had under newReconnectId.</summary>
		public static void SetReconnectId(int newReconnectId, PeerInfoMessage[] peers)
		{
			_reconnectId = newReconnectId;
			_peers = peers;
		}
	}
}
