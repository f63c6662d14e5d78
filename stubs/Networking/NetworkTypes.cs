// Stand-in for the small UnityEngine.Networking value types and settings (ids, channel setup, errors, logging).
// Not the real library.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	/// <summary>Id of a spawned object; 0 is no object.</summary>
	public struct NetworkInstanceId
	{
		private readonly uint _value;

		public NetworkInstanceId(uint value)
		{
			_value = value;
		}

		public uint Value
		{
			get { return _value; }
		}

		internal bool IsEmpty()
		{
			return _value == 0;
		}

		public override bool Equals(object obj) { return obj is NetworkInstanceId && ((NetworkInstanceId)obj)._value == _value; }
		public override int GetHashCode() { return _value.GetHashCode(); }
		public override string ToString() { return _value.ToString(); }
		public static bool operator ==(NetworkInstanceId a, NetworkInstanceId b) { return a._value == b._value; }
		public static bool operator !=(NetworkInstanceId a, NetworkInstanceId b) { return a._value != b._value; }
	}

	/// <summary>Id of a spawnable prefab, made from the prefab's name when it is registered.</summary>
	public struct NetworkHash128
	{
		private ulong _high;
		private ulong _low;

		internal static NetworkHash128 FromName(string name)
		{
			// Two FNV-1a runs with different seeds give 128 stable bits for a name.
			NetworkHash128 hash = new NetworkHash128();
			hash._high = _Fnv(name, 14695981039346656037UL);
			hash._low = _Fnv(name, 1099511628211UL);
			return hash;
		}

		internal bool IsValid()
		{
			return _high != 0 || _low != 0;
		}

		internal void Write(NetworkWriter writer)
		{
			writer.Write(_high);
			writer.Write(_low);
		}

		internal static NetworkHash128 Read(NetworkReader reader)
		{
			NetworkHash128 hash = new NetworkHash128();
			hash._high = reader.ReadUInt64();
			hash._low = reader.ReadUInt64();
			return hash;
		}

		public override bool Equals(object obj) { return obj is NetworkHash128 && ((NetworkHash128)obj)._high == _high && ((NetworkHash128)obj)._low == _low; }
		public override int GetHashCode() { return (_high ^ _low).GetHashCode(); }
		public override string ToString() { return _high.ToString("x16") + _low.ToString("x16"); }

		private static ulong _Fnv(string text, ulong seed)
		{
			ulong hash = seed;
			foreach (char c in text ?? string.Empty)
			{
				hash = (hash ^ c) * 1099511628211UL;
			}
			return hash;
		}
	}

	public enum QosType
	{
		Reliable,
		Unreliable
	}

	/// <summary>The channels of a connection, in the order added; a channel's id is its index.</summary>
	public class ConnectionConfig
	{
		private readonly List<QosType> _channels = new List<QosType>();

		public byte AddChannel(QosType value)
		{
			_channels.Add(value);
			return (byte)(_channels.Count - 1);
		}

		public int ChannelCount
		{
			get { return _channels.Count; }
		}
	}

	/// <summary>A channel setup and the most connections a host takes.</summary>
	public class HostTopology
	{
		public HostTopology(ConnectionConfig defaultConfig, int maxDefaultConnections)
		{
			DefaultConfig = defaultConfig;
		}

		public ConnectionConfig DefaultConfig { get; private set; }
	}

	public enum NetworkEventType
	{
		DataEvent,
		ConnectEvent,
		DisconnectEvent,
		Nothing
	}

	public enum NetworkError
	{
		Ok,
		WrongHost,
		WrongConnection,
		Timeout,
		MessageToLong
	}

	/// <summary>How much the layer logs.</summary>
	public static class LogFilter
	{
		public static bool logError = true;
	}

	/// <summary>Builds a spawned object on a client.</summary>
	public delegate GameObject SpawnDelegate(Vector3 position, NetworkHash128 assetId);

	/// <summary>Takes a spawned object away on a client.</summary>
	public delegate void UnSpawnDelegate(GameObject spawned);
}

namespace UnityEngine.Networking.Types
{
	/// <summary>Id of a matchmaking network.</summary>
	public enum NetworkID : ulong
	{
		Invalid = ulong.MaxValue
	}

	/// <summary>Id of a node in a matchmaking network.</summary>
	public enum NodeID : ushort
	{
		Invalid = 0
	}
}

namespace UnityEngine.Networking.Match
{
	/// <summary>A match to listen on or connect to; only its address and port matter here.</summary>
	public class MatchInfo
	{
		public string address;
		public int port;

		public override string ToString()
		{
			return address + ":" + port;
		}
	}
}
