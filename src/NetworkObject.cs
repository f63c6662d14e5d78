using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// A networked object spawned for a player (NetPlayer.SpawnResource). Its layers and resource name
/// come with the spawn; once started it applies the layers and reports itself to the player that
/// spawned it. Destroy removes it over the network.
/// </summary>
public class NetworkObject : NetworkBehaviour
{
	[SyncVar]
	public uint originatingPlayerNetId;
	[SyncVar]
	public string resourceName;
	/// <summary>
	/// -1 keeps the prefab's layers.
	/// </summary>
	[SyncVar]
	public int layer = -1;
	[SyncVar]
	public int colliderLayer = -1;

	/// <summary>
	/// True between OnSuspendAuthority and OnResumeAuthority (host migration).
	/// </summary>
	protected bool _authoritySuspended;

	protected virtual void Start()
	{
		if (layer != -1)
		{
			WBTools.SetLayerRecursively(gameObject, layer, WBTools.LayerType.NON_COLLIDER);
		}
		if (colliderLayer != -1)
		{
			WBTools.SetLayerRecursively(gameObject, colliderLayer, WBTools.LayerType.COLLIDER);
		}
		if (originatingPlayerNetId != 0)
		{
			NetPlayer player = NetPlayer.GetPlayerByNetId(originatingPlayerNetId);
			if (player != null)
			{
				player.ObjectSpawned(gameObject, resourceName);
			}
		}
	}

	/// <summary>
	/// The connection to the host is about to drop: this peer's authority is on hold.
	/// </summary>
	public virtual void OnSuspendAuthority()
	{
		_authoritySuspended = true;
	}

	/// <summary>
	/// The new host gave authority back: what waited for authority is sent now.
	/// </summary>
	public virtual void OnResumeAuthority()
	{
		_authoritySuspended = false;
		OnStartAuthority();
	}

	/// <summary>
	/// A spawned object the peer owns goes through the server so every peer loses it; anything else
	/// is destroyed here only.
	/// </summary>
	public void Destroy()
	{
		if (netId.Value != 0 && hasAuthority && MonoBehaviourSingleton<NetManager>.instance.connected)
		{
			Cmd_Destroy();
		}
		else
		{
			Object.Destroy(gameObject);
		}
	}

	[Command]
	private void Cmd_Destroy()
	{
		if (SendCommand(nameof(Cmd_Destroy))) return;
		NetworkServer.Destroy(gameObject);
	}
}
