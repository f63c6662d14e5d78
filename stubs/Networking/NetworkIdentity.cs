// Stand-in for UnityEngine.Networking.NetworkIdentity: an object's net id, asset id, owner and authority.
// Not the real library.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	/// <summary>Marks an object as networked: its ids, its owner connection and whether this process has authority.</summary>
	public class NetworkIdentity : MonoBehaviour
	{
		/// <summary>Told when the server gives or takes a client's authority over an object.</summary>
		public delegate void ClientAuthorityCallback(NetworkConnection conn, NetworkIdentity uv, bool authorityState);

		public static ClientAuthorityCallback clientAuthorityCallback;

		[SerializeField]
		private NetworkHash128 _assetId;

		public NetworkHash128 assetId
		{
			get { return _assetId; }
			internal set { _assetId = value; }
		}

		public short playerControllerId { get; internal set; } = -1;

		public NetworkInstanceId netId { get; internal set; }

		public bool hasAuthority { get; private set; }

		public bool isLocalPlayer { get; private set; }

		public NetworkConnection connectionToClient { get; internal set; }

		public NetworkConnection clientAuthorityOwner { get; internal set; }

		/// <summary>A copy made by Instantiate keeps the asset id but is not spawned.</summary>
		private void Awake()
		{
			netId = new NetworkInstanceId();
			playerControllerId = -1;
			hasAuthority = false;
			isLocalPlayer = false;
			connectionToClient = null;
			clientAuthorityOwner = null;
		}

		/// <summary>A destroyed object is no longer spawned (on the server's remote clients neither).</summary>
		private void OnDestroy()
		{
			NetworkIdentity spawned;
			if (ClientScene.objects.TryGetValue(netId, out spawned) && ReferenceEquals(spawned, this))
			{
				ClientScene.objects.Remove(netId);
				NetworkRemote.Destroyed(netId);
			}
			if (clientAuthorityOwner != null)
			{
				clientAuthorityOwner.clientOwnedObjects.Remove(netId);
			}
		}

		/// <summary>The object's identity, added when missing.</summary>
		internal static NetworkIdentity Of(GameObject go)
		{
			NetworkIdentity identity = go.GetComponent<NetworkIdentity>();
			return identity != null ? identity : go.AddComponent<NetworkIdentity>();
		}

		/// <summary>Starts the object's behaviours as a spawned object; with serverAuthority this process owns it.</summary>
		internal void StartAsSpawned(bool serverAuthority)
		{
			foreach (NetworkBehaviour behaviour in GetComponents<NetworkBehaviour>())
			{
				behaviour.TakeSyncVarSnapshot();
				List<ISyncList> lists = behaviour.SyncLists();
				for (int i = 0; i < lists.Count; i++)
				{
					lists[i].Bind(behaviour, i);
				}
			}
			if (serverAuthority)
			{
				SetAuthority(true);
			}
		}

		/// <summary>Gaining authority runs OnStartAuthority of the object's behaviours.</summary>
		internal void SetAuthority(bool value)
		{
			bool gained = value && !hasAuthority;
			hasAuthority = value;
			if (gained)
			{
				foreach (NetworkBehaviour behaviour in GetComponents<NetworkBehaviour>())
				{
					behaviour.OnStartAuthority();
				}
			}
		}

		internal void SetLocalPlayer(bool value)
		{
			isLocalPlayer = value;
		}
	}
}
