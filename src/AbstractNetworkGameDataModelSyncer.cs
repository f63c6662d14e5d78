using System.Collections.Generic;
using UnityEngine.Networking;

/// <summary>
/// Keeps one game data model of a player the same on every peer: the player's own peer sends each
/// change, the other peers set the received value on their copy. Syncers of one kind share one
/// message type, so the message carries the player and the model (type, made from its name).
/// </summary>
public abstract class AbstractNetworkGameDataModelSyncer : ICleanup
{
	private static readonly List<AbstractNetworkGameDataModelSyncer> _syncers = new List<AbstractNetworkGameDataModelSyncer>();
	private static readonly Dictionary<short, ICleanup> _helpers = new Dictionary<short, ICleanup>();

	protected NetPlayer _player;
	protected short _type;
	private short _msgType;

	protected AbstractNetworkGameDataModelSyncer(NetPlayer player, string dataModelName, short msgType)
	{
		_player = player;
		_msgType = msgType;
		// The same name gives the same type on every peer.
		int hash = 17;
		foreach (char c in dataModelName)
		{
			hash = (hash * 31 + c) & 0x7fff;
		}
		_type = (short)hash;
		_syncers.Add(this);
	}

	/// <summary>
	/// Sends the current value when the player is this peer's.
	/// </summary>
	public void Sync()
	{
		if (_player != null && _player.isLocalPlayer)
		{
			_Send();
		}
	}

	public virtual void Cleanup()
	{
		_syncers.Remove(this);
		ICleanup helper;
		if (!_syncers.Exists(syncer => syncer._msgType == _msgType) && _helpers.TryGetValue(_msgType, out helper))
		{
			_helpers.Remove(_msgType);
			helper.Cleanup();
		}
	}

	protected abstract void _Send();

	protected abstract void _Receive(AbstractPlayerDataModelMessage msg);

	/// <summary>
	/// The message helper of this kind of syncer, made by the first one.
	/// </summary>
	protected NetworkMessageHelper<T> _GetHelper<T>() where T : AbstractPlayerDataModelMessage, new()
	{
		ICleanup helper;
		if (!_helpers.TryGetValue(_msgType, out helper))
		{
			short msgType = _msgType;
			NetworkMessageHelper<T> newHelper = new NetworkMessageHelper<T>(msgType, true);
			newHelper.receiveMessage += msg => _HandleReceiveMessage(msgType, (AbstractPlayerDataModelMessage)msg);
			helper = newHelper;
			_helpers[msgType] = helper;
		}
		return (NetworkMessageHelper<T>)helper;
	}

	/// <summary>
	/// A peer's own players are the source of their values, so it ignores messages about them.
	/// </summary>
	private static void _HandleReceiveMessage(short msgType, AbstractPlayerDataModelMessage msg)
	{
		foreach (AbstractNetworkGameDataModelSyncer syncer in _syncers.ToArray())
		{
			if (syncer._msgType == msgType && syncer._type == msg.type && syncer._player != null
				&& syncer._player.netId.Value == msg.playerNetId && !syncer._player.isLocalPlayer)
			{
				syncer._Receive(msg);
			}
		}
	}
}
