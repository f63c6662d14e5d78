// Stand-in for UnityEngine.Networking.NetworkTransport: hosts and connections inside the process, found by port.
// Not the real library: no sockets; addresses are kept as given and never dialled.
using System;
using System.Collections.Generic;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking
{
	/// <summary>
	/// Hosts of this process, each on a port; Connect links a host to the one on the given port
	/// (whatever the address), and each side takes its connect, data and disconnect events in order
	/// through ReceiveFromHost.
	/// </summary>
	public static class NetworkTransport
	{
		private const int _FIRST_FREE_PORT = 50000;
		/// <summary>The address every in-process peer reports.</summary>
		internal const string LOCAL_ADDRESS = "localhost";

		internal class Host
		{
			public int id;
			public int port;
			public Dictionary<int, Link> links = new Dictionary<int, Link>();
			public Queue<TransportEvent> events = new Queue<TransportEvent>();
		}

		internal class Link
		{
			public Host host;
			public int connectionId;
			public Link peer;
		}

		internal struct TransportEvent
		{
			public NetworkEventType type;
			public int connectionId;
			public int channelId;
			public byte[] data;
			public NetworkError error;
		}

		private static readonly Dictionary<int, Host> _hosts = new Dictionary<int, Host>();
		private static int _nextHostId;
		private static int _nextFreePort = _FIRST_FREE_PORT;

		internal static void Reset()
		{
			_hosts.Clear();
			_nextHostId = 0;
			_nextFreePort = _FIRST_FREE_PORT;
		}

		public static void Init()
		{
		}

		/// <summary>Opens a host on port (0: a free one); -1 when the port is taken.</summary>
		public static int AddHost(HostTopology topology, int port)
		{
			if (port == 0)
			{
				while (_FindPort(_nextFreePort) != null)
				{
					_nextFreePort++;
				}
				port = _nextFreePort++;
			}
			else if (_FindPort(port) != null)
			{
				return -1;
			}
			Host host = new Host();
			host.id = _nextHostId++;
			host.port = port;
			_hosts[host.id] = host;
			return host.id;
		}

		/// <summary>Closes every connection of the host (their peers see a disconnect) and the host.</summary>
		public static bool RemoveHost(int hostId)
		{
			Host host;
			if (!_hosts.TryGetValue(hostId, out host))
			{
				return false;
			}
			foreach (Link link in new List<Link>(host.links.Values))
			{
				_Close(link);
			}
			_hosts.Remove(hostId);
			return true;
		}

		/// <summary>
		/// Links hostId to the host on port: both sides get a ConnectEvent. With no host on the port
		/// the caller gets a DisconnectEvent with a Timeout error instead.
		/// </summary>
		public static int Connect(int hostId, string address, int port, int exeptionConnectionId, out byte error)
		{
			Host host;
			if (!_hosts.TryGetValue(hostId, out host))
			{
				error = (byte)NetworkError.WrongHost;
				return 0;
			}
			error = (byte)NetworkError.Ok;
			Link link = _AddLink(host);
			Host target = _FindPort(port);
			if (target == null || target == host)
			{
				host.links.Remove(link.connectionId);
				_Post(host, NetworkEventType.DisconnectEvent, link.connectionId, 0, null, NetworkError.Timeout);
				return link.connectionId;
			}
			Link remote = _AddLink(target);
			link.peer = remote;
			remote.peer = link;
			_Post(target, NetworkEventType.ConnectEvent, remote.connectionId, 0, null, NetworkError.Ok);
			_Post(host, NetworkEventType.ConnectEvent, link.connectionId, 0, null, NetworkError.Ok);
			return link.connectionId;
		}

		/// <summary>Ends the connection; the other side gets a DisconnectEvent.</summary>
		public static bool Disconnect(int hostId, int connectionId, out byte error)
		{
			Link link = _FindLink(hostId, connectionId);
			if (link == null)
			{
				error = (byte)NetworkError.WrongConnection;
				return false;
			}
			error = (byte)NetworkError.Ok;
			_Close(link);
			return true;
		}

		/// <summary>Hands the first size bytes of buffer to the other side as a DataEvent.</summary>
		public static bool Send(int hostId, int connectionId, int channelId, byte[] buffer, int size, out byte error)
		{
			Link link = _FindLink(hostId, connectionId);
			if (link == null || link.peer == null)
			{
				error = (byte)NetworkError.WrongConnection;
				return false;
			}
			error = (byte)NetworkError.Ok;
			byte[] data = new byte[size];
			Buffer.BlockCopy(buffer, 0, data, 0, size);
			_Post(link.peer.host, NetworkEventType.DataEvent, link.peer.connectionId, channelId, data, NetworkError.Ok);
			return true;
		}

		/// <summary>Takes the host's oldest event (Nothing when none); data goes into buffer.</summary>
		public static NetworkEventType ReceiveFromHost(int hostId, out int connectionId, out int channelId, byte[] buffer, int bufferSize, out int receivedSize, out byte error)
		{
			connectionId = 0;
			channelId = 0;
			receivedSize = 0;
			error = (byte)NetworkError.Ok;
			Host host;
			if (!_hosts.TryGetValue(hostId, out host))
			{
				error = (byte)NetworkError.WrongHost;
				return NetworkEventType.Nothing;
			}
			if (host.events.Count == 0)
			{
				return NetworkEventType.Nothing;
			}
			TransportEvent next = host.events.Dequeue();
			connectionId = next.connectionId;
			channelId = next.channelId;
			error = (byte)next.error;
			if (next.data != null)
			{
				if (next.data.Length > bufferSize)
				{
					error = (byte)NetworkError.MessageToLong;
					return next.type;
				}
				Buffer.BlockCopy(next.data, 0, buffer, 0, next.data.Length);
				receivedSize = next.data.Length;
			}
			return next.type;
		}

		/// <summary>Where the other side of a connection is: every peer is in this process.</summary>
		public static void GetConnectionInfo(int hostId, int connectionId, out string address, out int port, out NetworkID network, out NodeID dstNode, out byte error)
		{
			network = NetworkID.Invalid;
			dstNode = NodeID.Invalid;
			Link link = _FindLink(hostId, connectionId);
			if (link == null || link.peer == null)
			{
				address = string.Empty;
				port = 0;
				error = (byte)NetworkError.WrongConnection;
				return;
			}
			address = LOCAL_ADDRESS;
			port = link.peer.host.port;
			error = (byte)NetworkError.Ok;
		}

		/// <summary>Takes the host's oldest event for the layer's own server and clients.</summary>
		internal static bool TryTake(int hostId, out TransportEvent next)
		{
			Host host;
			next = new TransportEvent();
			if (!_hosts.TryGetValue(hostId, out host) || host.events.Count == 0)
			{
				return false;
			}
			next = host.events.Dequeue();
			return true;
		}

		internal static int PendingCount(int hostId)
		{
			Host host;
			return _hosts.TryGetValue(hostId, out host) ? host.events.Count : 0;
		}

		private static Host _FindPort(int port)
		{
			foreach (Host host in _hosts.Values)
			{
				if (host.port == port)
				{
					return host;
				}
			}
			return null;
		}

		private static Link _FindLink(int hostId, int connectionId)
		{
			Host host;
			Link link;
			return _hosts.TryGetValue(hostId, out host) && host.links.TryGetValue(connectionId, out link) ? link : null;
		}

		private static Link _AddLink(Host host)
		{
			Link link = new Link();
			link.host = host;
			// A closed connection's id is free again: the lowest free one is given out, as a slot.
			link.connectionId = 1;
			while (host.links.ContainsKey(link.connectionId))
			{
				link.connectionId++;
			}
			host.links[link.connectionId] = link;
			return link;
		}

		private static void _Close(Link link)
		{
			link.host.links.Remove(link.connectionId);
			Link peer = link.peer;
			link.peer = null;
			if (peer != null)
			{
				peer.peer = null;
				peer.host.links.Remove(peer.connectionId);
				_Post(peer.host, NetworkEventType.DisconnectEvent, peer.connectionId, 0, null, NetworkError.Ok);
			}
		}

		private static void _Post(Host host, NetworkEventType type, int connectionId, int channelId, byte[] data, NetworkError error)
		{
			TransportEvent next = new TransportEvent();
			next.type = type;
			next.connectionId = connectionId;
			next.channelId = channelId;
			next.data = data;
			next.error = error;
			host.events.Enqueue(next);
		}
	}
}
