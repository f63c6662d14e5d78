// Stand-in for UnityEngine.Networking.NetworkConnection and PlayerController.
// Not the real library: a connection is either a local pair (host and its own client) or a NetworkTransport link (to another process
// through the game's tunnel).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Networking
{
	/// <summary>A player object of a connection.</summary>
	public class PlayerController
	{
		public short playerControllerId = -1;
		public NetworkIdentity unetView;
		public GameObject gameObject;

		internal PlayerController(GameObject go, short playerControllerId, NetworkIdentity unetView)
		{
			gameObject = go;
			this.playerControllerId = playerControllerId;
			this.unetView = unetView;
		}

		public bool IsValid
		{
			get { return playerControllerId != -1; }
		}
	}

	/// <summary>One end of a connection: sends framed messages and hands received ones to its side's handlers.</summary>
	public class NetworkConnection
	{
		/// <summary>Bytes a transport packet gathers at most (a longer message goes alone).</summary>
		private const int _MAX_PACKET_SIZE = 1200;

		public int connectionId = -1;
		public int hostId = -1;
		public bool isConnected;

		private readonly List<PlayerController> _playerControllers = new List<PlayerController>();
		private readonly HashSet<NetworkInstanceId> _clientOwnedObjects = new HashSet<NetworkInstanceId>();
		private readonly List<byte> _pending = new List<byte>();

		/// <summary>The other end when both ends live in this layer's local pair; null for a transport link.</summary>
		internal NetworkConnection localPeer;
		/// <summary>The handlers of this end's side (the server's or a client's).</summary>
		internal Dictionary<short, NetworkMessageDelegate> handlers;
		/// <summary>The server side of a connection, as opposed to a client's.</summary>
		internal bool isServerSide;
		/// <summary>A remote client's server side once it asked for a player: it is told of the spawned objects.</summary>
		internal bool isReady;

		public List<PlayerController> playerControllers
		{
			get { return _playerControllers; }
		}

		/// <summary>Objects this connection has authority over.</summary>
		public HashSet<NetworkInstanceId> clientOwnedObjects
		{
			get { return _clientOwnedObjects; }
		}

		/// <summary>Writes msg as one framed message and sends it on channel 0.</summary>
		public virtual bool Send(short msgType, MessageBase msg)
		{
			NetworkWriter writer = new NetworkWriter();
			writer.StartMessage(msgType);
			msg.Serialize(writer);
			writer.FinishMessage();
			return SendWriter(writer, 0);
		}

		/// <summary>Sends what writer holds (framed messages) on channelId; over the transport it goes in this frame's packet (Flush).</summary>
		public virtual bool SendWriter(NetworkWriter writer, int channelId)
		{
			byte[] bytes = writer.ToArray();
			if (localPeer != null)
			{
				if (!isConnected)
				{
					return false;
				}
				// The host's own client hands its message to the server at once; the server's to it wait for the frame's pump.
				if (!localPeer.isServerSide)
				{
					NetworkLoop.QueueLocal(localPeer, bytes);
				}
				else if (localPeer.isConnected)
				{
					localPeer.Receive(bytes);
				}
				return true;
			}
			if (!isConnected)
			{
				return false;
			}
			if (_pending.Count > 0 && _pending.Count + bytes.Length > _MAX_PACKET_SIZE)
			{
				Flush();
			}
			_pending.AddRange(bytes);
			return true;
		}

		/// <summary>Sends the messages gathered for the transport as one packet.</summary>
		internal void Flush()
		{
			if (_pending.Count == 0)
			{
				return;
			}
			byte[] packet = _pending.ToArray();
			_pending.Clear();
			byte error;
			if (isConnected)
			{
				NetworkTransport.Send(hostId, connectionId, 0, packet, packet.Length, out error);
			}
		}

		/// <summary>Ends the connection; the other end hears of it through its Disconnect handler.</summary>
		public void Disconnect()
		{
			if (!isConnected)
			{
				return;
			}
			Flush();
			isConnected = false;
			if (localPeer != null)
			{
				NetworkLoop.QueueLocalDisconnect(localPeer);
			}
			else
			{
				byte error;
				NetworkTransport.Disconnect(hostId, connectionId, out error);
			}
			if (isServerSide)
			{
				NetworkServer.RemoveConnection(this);
			}
		}

		/// <summary>Hands each framed message in bytes to its handler.</summary>
		internal void Receive(byte[] bytes)
		{
			int position = 0;
			while (position + NetworkMessage.HEADER_SIZE <= bytes.Length)
			{
				NetworkReader header = new NetworkReader(bytes, position, bytes.Length);
				int size = header.ReadUInt16();
				short msgType = header.ReadInt16();
				int start = position + NetworkMessage.HEADER_SIZE;
				int end = System.Math.Min(start + size, bytes.Length);
				InvokeHandler(msgType, new NetworkReader(bytes, start, end));
				position = end;
			}
		}

		/// <summary>Calls this side's handler of msgType; an unknown type is logged and dropped, an exception the game's code throws in it is logged, as the engine does.</summary>
		internal void InvokeHandler(short msgType, NetworkReader reader)
		{
			try
			{
				_InvokeHandler(msgType, reader);
			}
			catch (System.Exception e)
			{
				// A command's or RPC's exception comes wrapped by its reflected call.
				Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
			}
		}

		private void _InvokeHandler(short msgType, NetworkReader reader)
		{
			if (localPeer == null && NetworkRemote.Handle(this, msgType, reader))
			{
				return;
			}
			NetworkMessageDelegate handler;
			if (handlers == null || !handlers.TryGetValue(msgType, out handler))
			{
				if (LogFilter.logError && MsgType.MsgTypeToString(msgType) == string.Empty)
				{
					Debug.LogError("Unknown message ID " + msgType + " connId:" + connectionId);
				}
				return;
			}
			NetworkMessage message = new NetworkMessage();
			message.conn = this;
			message.reader = reader;
			handler(message);
		}

		public override string ToString()
		{
			return "hostId: " + hostId + " connectionId: " + connectionId + " isConnected: " + isConnected;
		}
	}
}
