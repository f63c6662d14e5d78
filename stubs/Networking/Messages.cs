// Stand-in for the UnityEngine.Networking message types: MessageBase, NetworkMessage, MsgType.
// Not the real library.

namespace UnityEngine.Networking
{
	/// <summary>Handles one received message.</summary>
	public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

	/// <summary>A message that writes and reads its own fields.</summary>
	public abstract class MessageBase
	{
		public virtual void Deserialize(NetworkReader reader)
		{
		}

		public virtual void Serialize(NetworkWriter writer)
		{
		}
	}

	/// <summary>A received message: its type, the connection it came on and a reader over its payload.</summary>
	public class NetworkMessage
	{
		/// <summary>Bytes before the payload: ushort payload size, short message type.</summary>
		internal const int HEADER_SIZE = 4;

		public NetworkConnection conn;
		public NetworkReader reader;

		public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
		{
			TMsg msg = new TMsg();
			msg.Deserialize(reader);
			return msg;
		}
	}

	/// <summary>The message types the layer itself sends; games subclass it for their own, from 100 on.</summary>
	public class MsgType
	{
		public const short ObjectDestroy = 1;
		public const short NetworkInfo = 2;
		public const short PeerClientAuthority = 3;
		public const short Connect = 4;
		public const short Disconnect = 5;
		public const short Error = 6;
		public const short AddPlayer = 7;
		public const short ReconnectPlayer = 8;

		/// <summary>The name of one of the types above, or an empty string.</summary>
		public static string MsgTypeToString(short value)
		{
			switch (value)
			{
				case ObjectDestroy: return "ObjectDestroy";
				case NetworkInfo: return "NetworkInfo";
				case PeerClientAuthority: return "PeerClientAuthority";
				case Connect: return "Connect";
				case Disconnect: return "Disconnect";
				case Error: return "Error";
				case AddPlayer: return "AddPlayer";
				case ReconnectPlayer: return "ReconnectPlayer";
				default: return string.Empty;
			}
		}
	}
}
