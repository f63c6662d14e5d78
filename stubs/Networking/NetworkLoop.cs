// Stand-in plumbing for UnityEngine.Networking: the per-frame pump that hands queued messages to their handlers.
// Not the real library.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	/// <summary>
	/// Once a frame (after LateUpdate): delivers what the server's and clients' transport hosts and
	/// the local pairs received since the last frame, calls changed [SyncVar] hooks (the server also
	/// sends the new values to its remote clients) and passes discovery broadcasts on; last, what the
	/// frame sent over the transport goes out, one packet per link, to be delivered on the next frame.
	/// What the host's server sends its local client arrives in this frame (the local client's
	/// messages reach the server at once, in the send).
	/// </summary>
	internal static class NetworkLoop
	{
		private enum Kind
		{
			Connect,
			Data,
			Disconnect
		}

		private struct Delivery
		{
			public NetworkConnection target;
			public Kind kind;
			public byte[] data;
		}

		/// <summary>Local deliveries per frame at most, so handlers that keep answering each other can't hold the frame.</summary>
		private const int _MAX_LOCAL_PER_FRAME = 1000;

		private static readonly Queue<Delivery> _local = new Queue<Delivery>();

		/// <summary>Joins the engine's frame (once, also after the engine's own reset dropped it).</summary>
		internal static void Hook()
		{
			Stubs.Engine.afterLateUpdate -= _Update;
			Stubs.Engine.afterLateUpdate += _Update;
		}

		internal static void Reset()
		{
			Stubs.Engine.afterLateUpdate -= _Update;
			_local.Clear();
		}

		internal static void QueueConnect(NetworkConnection target)
		{
			_Queue(target, Kind.Connect, null);
		}

		internal static void QueueLocal(NetworkConnection target, byte[] data)
		{
			_Queue(target, Kind.Data, data);
		}

		internal static void QueueLocalDisconnect(NetworkConnection target)
		{
			_Queue(target, Kind.Disconnect, null);
		}

		private static void _Queue(NetworkConnection target, Kind kind, byte[] data)
		{
			Delivery delivery = new Delivery();
			delivery.target = target;
			delivery.kind = kind;
			delivery.data = data;
			_local.Enqueue(delivery);
		}

		private static void _Update(float deltaTime, float unscaledDeltaTime)
		{
			_PumpServer();
			foreach (NetworkClient client in NetworkClient.allClients.ToArray())
			{
				_PumpClient(client);
			}
			_PumpLocal();
			foreach (NetworkIdentity identity in new List<NetworkIdentity>(ClientScene.objects.Values))
			{
				if (identity != null)
				{
					bool changed = false;
					foreach (NetworkBehaviour behaviour in identity.GetComponents<NetworkBehaviour>())
					{
						changed |= behaviour.CheckSyncVars();
					}
					if (changed)
					{
						NetworkRemote.SyncVarsChanged(identity);
					}
				}
			}
			NetworkDiscovery.Pump();
			foreach (NetworkConnection conn in NetworkServer.connections.ToArray())
			{
				if (conn != null)
				{
					conn.Flush();
				}
			}
			foreach (NetworkClient client in NetworkClient.allClients.ToArray())
			{
				if (client.connection != null)
				{
					client.connection.Flush();
				}
			}
		}

		private static void _PumpServer()
		{
			if (!NetworkServer.active)
			{
				return;
			}
			int hostId = NetworkServer.serverHostId;
			NetworkTransport.TransportEvent next;
			for (int count = NetworkTransport.PendingCount(hostId); count > 0 && NetworkServer.active && NetworkTransport.TryTake(hostId, out next); count--)
			{
				NetworkConnection conn = NetworkServer.FindTransportConnection(next.connectionId);
				switch (next.type)
				{
					case NetworkEventType.ConnectEvent:
						conn = new NetworkConnection();
						conn.hostId = hostId;
						conn.connectionId = next.connectionId;
						conn.handlers = NetworkServer.handlers;
						conn.isServerSide = true;
						conn.isConnected = true;
						NetworkServer.AddConnection(conn);
						conn.InvokeHandler(MsgType.Connect, _Empty());
						break;
					case NetworkEventType.DataEvent:
						if (conn != null)
						{
							conn.Receive(next.data);
						}
						break;
					case NetworkEventType.DisconnectEvent:
						if (conn != null)
						{
							conn.isConnected = false;
							NetworkServer.RemoveConnection(conn);
							conn.InvokeHandler(MsgType.Disconnect, _Empty());
						}
						break;
				}
			}
		}

		private static void _PumpClient(NetworkClient client)
		{
			if (client.hostId < 0 || client.connection == null)
			{
				return;
			}
			NetworkTransport.TransportEvent next;
			for (int count = NetworkTransport.PendingCount(client.hostId); count > 0 && client.hostId >= 0 && NetworkTransport.TryTake(client.hostId, out next); count--)
			{
				NetworkConnection conn = client.connection;
				if (next.connectionId != conn.connectionId)
				{
					continue;
				}
				switch (next.type)
				{
					case NetworkEventType.ConnectEvent:
						conn.isConnected = true;
						conn.InvokeHandler(MsgType.Connect, _Empty());
						break;
					case NetworkEventType.DataEvent:
						conn.Receive(next.data);
						break;
					case NetworkEventType.DisconnectEvent:
						conn.isConnected = false;
						conn.InvokeHandler(MsgType.Disconnect, _Empty());
						break;
				}
			}
		}

		private static void _PumpLocal()
		{
			for (int count = _MAX_LOCAL_PER_FRAME; count > 0 && _local.Count > 0; count--)
			{
				Delivery delivery = _local.Dequeue();
				NetworkConnection target = delivery.target;
				switch (delivery.kind)
				{
					case Kind.Connect:
						target.InvokeHandler(MsgType.Connect, _Empty());
						break;
					case Kind.Data:
						if (target.isConnected)
						{
							target.Receive(delivery.data);
						}
						break;
					case Kind.Disconnect:
						if (!target.isConnected)
						{
							break;
						}
						target.isConnected = false;
						if (target.isServerSide)
						{
							NetworkServer.RemoveConnection(target);
						}
						target.InvokeHandler(MsgType.Disconnect, _Empty());
						break;
				}
			}
		}

		private static NetworkReader _Empty()
		{
			return new NetworkReader(new byte[0]);
		}
	}
}
