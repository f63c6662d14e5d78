// Stand-in for UnityEngine.Networking.NetworkDiscovery: local-network game discovery, within the process.
// Not the real library: no sockets; a server's broadcasts reach the listening clients of this process.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	/// <summary>What a client heard from one server.</summary>
	public struct NetworkBroadcastResult
	{
		public string serverAddress;
		public byte[] broadcastData;
	}

	/// <summary>
	/// A server broadcasts broadcastData every broadcastInterval milliseconds; running clients with the
	/// same port, key and version hear it through OnReceivedBroadcast.
	/// </summary>
	public class NetworkDiscovery : MonoBehaviour
	{
		private static readonly List<NetworkDiscovery> _running = new List<NetworkDiscovery>();

		public int broadcastPort;
		public int broadcastKey;
		public int broadcastVersion;
		public int broadcastInterval = 1000;
		public string broadcastData = string.Empty;
		public bool useNetworkManager;
		public bool showGUI;

		private readonly Dictionary<string, NetworkBroadcastResult> _broadcastsReceived = new Dictionary<string, NetworkBroadcastResult>();
		private float _nextBroadcastTime;
		private bool _initialized;

		public bool running { get; private set; }

		private bool _isServer;
		private bool _isClient;

		public Dictionary<string, NetworkBroadcastResult> broadcastsReceived
		{
			get { return _broadcastsReceived; }
		}

		internal static void Reset()
		{
			_running.Clear();
		}

		public bool Initialize()
		{
			_initialized = true;
			return true;
		}

		public bool StartAsClient()
		{
			return _Start(false);
		}

		public bool StartAsServer()
		{
			return _Start(true);
		}

		public void StopBroadcast()
		{
			running = false;
			_isServer = false;
			_isClient = false;
			_running.Remove(this);
		}

		public virtual void OnReceivedBroadcast(string fromAddress, string data)
		{
		}

		/// <summary>Sends the broadcasts that are due.</summary>
		internal static void Pump()
		{
			float now = Time.realtimeSinceStartup;
			foreach (NetworkDiscovery server in _running.ToArray())
			{
				if (!server._isServer || now < server._nextBroadcastTime)
				{
					continue;
				}
				server._nextBroadcastTime = now + server.broadcastInterval / 1000f;
				foreach (NetworkDiscovery client in _running.ToArray())
				{
					if (client._isClient && client.running && client.broadcastPort == server.broadcastPort
						&& client.broadcastKey == server.broadcastKey && client.broadcastVersion == server.broadcastVersion)
					{
						NetworkBroadcastResult result = new NetworkBroadcastResult();
						result.serverAddress = NetworkTransport.LOCAL_ADDRESS;
						result.broadcastData = System.Text.Encoding.UTF8.GetBytes(server.broadcastData ?? string.Empty);
						client._broadcastsReceived[result.serverAddress] = result;
						client.OnReceivedBroadcast(result.serverAddress, server.broadcastData);
					}
				}
			}
		}

		private bool _Start(bool asServer)
		{
			if (!_initialized || running)
			{
				return false;
			}
			running = true;
			_isServer = asServer;
			_isClient = !asServer;
			_nextBroadcastTime = 0;
			_running.Add(this);
			NetworkLoop.Hook();
			return true;
		}
	}
}
