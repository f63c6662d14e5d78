using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections.Generic;
using Steamworks;

/// <summary>
/// Bridges one remote Steam user to the local NetworkTransport socket. All tunnels share one static
/// socket and are pumped by the static Update(), which must be called every frame.
/// </summary>
public class SteamNetworkTransportTunnel : ICleanup
{
	public static Dictionary<CSteamID, SteamNetworkTransportTunnel> allTunnels = new Dictionary<CSteamID, SteamNetworkTransportTunnel>();
	public static List<CSteamID> orderedSteamIds = new List<CSteamID>();
	public static int port { get; private set; }

	private const int _MAX_MESSAGES_PER_UPDATE = 10;
	private const int _MAX_MESSAGE_SIZE = 65535;
	private const byte _CONNECT = 1;
	private const byte _DISCONNECT = 0;
	
	private static bool _networkTransportInitialized = false;
	private static int _channelCount;
	private static int _socketId;
	private static Dictionary<int, SteamNetworkTransportTunnel> _tunnelByConnectionId = new Dictionary<int, SteamNetworkTransportTunnel>();
	private static List<CSteamID> _tunnelsToRemove = new List<CSteamID>();
	private static bool _enableLogging = false;

	/// <summary>
	/// Only the host overwrites this, so every non-host tunnel is keyed by 1 in
	/// _tunnelByConnectionId.
	/// </summary>
	private int _connectionId = 1; // The ID Unity's NetworkTransport system uses to identify connections
	private CSteamID _steamId; // The CSteamID the other user in the Steam P2P connection
	private bool _isHost;
	private Callback<P2PSessionRequest_t> _sessionRequestCallback; // Callback object for P2P session requests
	private Callback<P2PSessionConnectFail_t> _connectFailCallback; // Callback object for P2P session connection failures
	private bool _destroying;


	public SteamNetworkTransportTunnel(CSteamID steamId, bool isHost, HostTopology topology, int serverPort)
	{
		// Initialize Unity NetworkTransport system
		if (!SteamNetworkTransportTunnel._networkTransportInitialized)
		{
			NetworkTransport.Init();
			SteamNetworkTransportTunnel._channelCount = topology.DefaultConfig.ChannelCount;
			// Only the first tunnel sets up the socket; later tunnels' topology and port are
			// ignored. The tunnel binds one port above the game server, e.g. server 7777 gives
			// tunnel 7778.
			SteamNetworkTransportTunnel.port = serverPort + 1;
			SteamNetworkTransportTunnel._socketId = NetworkTransport.AddHost(topology, SteamNetworkTransportTunnel.port);
			SteamNetworkTransportTunnel._networkTransportInitialized = true;
		}

		SteamNetworkTransportTunnel._Log ("Creating SteamNetworkTransportTunnel for " + steamId + ", host: " + isHost + ", port: " + serverPort);
		
		this._steamId = steamId;
		this._isHost = isHost;

		// Register callbacks for Steam P2P session requests and communication errors
		this._sessionRequestCallback = Callback<P2PSessionRequest_t>.Create(this._HandleSessionRequest);
		this._connectFailCallback = Callback<P2PSessionConnectFail_t>.Create(this._HandleConnectFail);
		
		// If this is the host, we need to open a connection to the available ClientConnection, which will receive connections from steam.
		if (this._isHost)
		{
			byte error;
			// The host's tunnel dials the local game server on serverPort; 0 is the exception
			// connection ID.
			this._connectionId = NetworkTransport.Connect(SteamNetworkTransportTunnel._socketId, "127.0.0.1", serverPort, 0, out error);
			SteamNetworkTransportTunnel._CheckNetworkTransportError(error);
		}

		// Dictionary.Add throws if this connection ID or Steam ID already has a tunnel.
		SteamNetworkTransportTunnel._tunnelByConnectionId.Add(this._connectionId, this);
		SteamNetworkTransportTunnel.allTunnels.Add(this._steamId, this);
		SteamNetworkTransportTunnel.orderedSteamIds.Add(this._steamId);
	}

	public event Action<SteamNetworkTransportTunnel> error;

	// Steam P2P communication may occur on more than one channel - the first channel used is channel 0
	// When sending messages we are only sending regular messages on the NetworkTransport channels, so these will go through
	// unaltered on Steam P2P channel / steam network socket with ID equal to the NetworkTransport channel ID.
	// An additional channelId exists which is channelId == numberOfNetworkTransportChannels.
	// On this channel, we send NetworkTransport connect/disconnect messages across the Steam P2P comm channel for this Steam user.

	public static void CleanupTunnels()
	{
		// A copy is iterated so that changes to allTunnels made during cleanup cannot break the
		// loop.
		List<SteamNetworkTransportTunnel> allTunnelsCopy = new List<SteamNetworkTransportTunnel> (SteamNetworkTransportTunnel.allTunnels.Values);
		foreach (SteamNetworkTransportTunnel tunnel in allTunnelsCopy) {
			tunnel.Cleanup ();
		}
	}

	// Destroys the connection and releases the connection ID
	public void Cleanup()
	{
		// Keeps a Steam ID from being queued twice, since a second removal in Update() would find
		// no entry in allTunnels and throw.
		if (this._destroying)
			return;

		SteamNetworkTransportTunnel._Log ("Cleaning up tunnel " + this._steamId);
		this._sessionRequestCallback.Unregister();
		this._connectFailCallback.Unregister();
		
		byte error;
		NetworkTransport.Disconnect(SteamNetworkTransportTunnel._socketId, this._connectionId, out error);

		// Schedule our removal from the global allTunnels collection the next time Update() is called
		// We do this because we most commonly receive this call from within an iteration of that collection.
		this._destroying = true;
		SteamNetworkTransportTunnel._tunnelsToRemove.Add(this._steamId);
	}

	public static void Update()
	{
		if (!SteamNetworkTransportTunnel._networkTransportInitialized)
			return;

		// Cleanup any scheduled for removal tunnels (preferrably before we send / receive messages)
		for (int i = 0, end = SteamNetworkTransportTunnel._tunnelsToRemove.Count; i < end; ++ i)
		{
			CSteamID steamId = SteamNetworkTransportTunnel._tunnelsToRemove[i];
			SteamNetworkTransportTunnel._Log("Removing tunnel " + steamId);
			SteamNetworking.CloseP2PSessionWithUser(steamId);
			// The connection ID must be read through allTunnels before the entry is removed on the
			// next line.
			SteamNetworkTransportTunnel._tunnelByConnectionId.Remove(SteamNetworkTransportTunnel.allTunnels[steamId]._connectionId);
			SteamNetworkTransportTunnel.allTunnels.Remove(steamId);
			SteamNetworkTransportTunnel.orderedSteamIds.Remove(steamId);
		}
		SteamNetworkTransportTunnel._tunnelsToRemove.Clear();

		SteamNetworkTransportTunnel._UpdateNetworkTransport();
		// Uses <= so the extra connect/disconnect channel, whose ID equals _channelCount, is also
		// read.
		for (int i = 0; i <= SteamNetworkTransportTunnel._channelCount; ++ i)
			SteamNetworkTransportTunnel._UpdateSteamP2P(i);
	}

	private static void _UpdateNetworkTransport()
	{
		NetworkEventType networkEvent;
		// At most 10 events per frame, with the final Nothing event counted, so the rest wait for
		// the next Update().
		int messageCount = SteamNetworkTransportTunnel._MAX_MESSAGES_PER_UPDATE; // Process maximum of N messages per update
		do
		{
			int messageConnectionId, messageChannelId;
			int actualMessageBufferSize = SteamNetworkTransportTunnel._MAX_MESSAGE_SIZE;
			byte[] messageBuffer = new byte[actualMessageBufferSize];
			int messageSize;
			byte error;
			networkEvent = NetworkTransport.ReceiveFromHost(SteamNetworkTransportTunnel._socketId, out messageConnectionId, out messageChannelId, messageBuffer, actualMessageBufferSize, out messageSize, out error);

			SteamNetworkTransportTunnel tunnel = SteamNetworkTransportTunnel._tunnelByConnectionId.ContainsKey(messageConnectionId) ? SteamNetworkTransportTunnel._tunnelByConnectionId[messageConnectionId] : null;
			// An error with no matching tunnel tears down every tunnel, and the event is then
			// discarded.
			bool hasError = !SteamNetworkTransportTunnel._CheckNetworkTransportError(error, tunnel);

			if (networkEvent != NetworkEventType.Nothing)
			{
				if (tunnel != null && !tunnel._destroying && !hasError)
				{
					switch (networkEvent)
					{
						case NetworkEventType.DataEvent:
							tunnel._ForwardMessageToSteam(messageBuffer, messageSize, messageChannelId);
							break;

						case NetworkEventType.ConnectEvent:
							// Never need to do anything - Steam connects to the local connection, we're already
							// connected by the time we get here.
							break;

						case NetworkEventType.DisconnectEvent:
							// The one-byte disconnect goes out on the status channel before
							// Cleanup(), because _ForwardMessageToSteam drops everything once
							// _destroying is set.
							tunnel._ForwardMessageToSteam(new byte[1]{ SteamNetworkTransportTunnel._DISCONNECT }, sizeof(byte), SteamNetworkTransportTunnel._channelCount);
							tunnel.Cleanup();
							return; // Cleaning this tunnel up makes the messageBuffer var unusable, so we hard-exit the parent function.

						case NetworkEventType.Nothing:
							break; // Ignore this case, only here due to compiler not understanding all enum values correctly.

						default:
							if (LogFilter.logError) { Debug.LogError("[" + Time.realtimeSinceStartup + "] Unknown network message type received: " + networkEvent); }
							break;
					}
				}
				else if(!hasError)
				{
					Debug.LogWarning ("[" + Time.realtimeSinceStartup + "] Received NetworkTransport message from unknown/destroying connection ID " + messageConnectionId + ", discarding...");
				}
			}
			messageCount--;
		} while (networkEvent != NetworkEventType.Nothing && messageCount > 0);
	}
	
	private static void _UpdateSteamP2P(int channelId)
	{
		uint messageSize;
		int sendCountThisUpdate;
		// P2P messages appear to be limited to ~1200 MTU size
		for (sendCountThisUpdate = SteamNetworkTransportTunnel._MAX_MESSAGES_PER_UPDATE; SteamNetworking.IsP2PPacketAvailable(out messageSize, channelId)
                && sendCountThisUpdate > 0; --sendCountThisUpdate)
		{
			// The buffer is sized to the pending packet reported by IsP2PPacketAvailable.
			byte[] messageBuffer = new byte[messageSize];
			uint bytesRead;
			CSteamID steamId;
			
			if (SteamNetworking.ReadP2PPacket(messageBuffer, messageSize, out bytesRead, out steamId, channelId))
			{
				if (SteamNetworkTransportTunnel.allTunnels.ContainsKey(steamId))
				{
					// Packets from a tunnel that is already destroying are dropped inside
					// _ForwardMessageToNetworkTransport.
					SteamNetworkTransportTunnel.allTunnels[steamId]._ForwardMessageToNetworkTransport(channelId, messageBuffer, messageSize);
				}
				else
				{
					Debug.LogWarning ("[" + Time.realtimeSinceStartup + "] Received SteamP2P packet from unknown steam ID " + steamId + ", discarding...");
				}
			}
		}
	}

	// Returns false if we got an error code from NetworkTransport
	private static bool _CheckNetworkTransportError(byte error, SteamNetworkTransportTunnel tunnel = null)
	{
		if (error != (byte)NetworkError.Ok)
		{
			Debug.LogError("[" + Time.realtimeSinceStartup + "] NetworkTransport error: " + (NetworkError)error);
			if (tunnel != null)
				tunnel._OnError();
			else
				SteamNetworkTransportTunnel.CleanupTunnels();
			return false;
		}
		return true;
	}
	
	private static void _Log(string message)
	{
		if (SteamNetworkTransportTunnel._enableLogging)
			Debug.Log("[" + Time.realtimeSinceStartup + "] " + message);
	}
	
	private void _ForwardMessageToSteam(byte[] messageBuffer, int messageSize, int channelId)
	{
		if (_destroying)
		{
			return;
		}
		
		if (messageSize <= 0)
		{
			Debug.LogWarning ("[" + Time.realtimeSinceStartup + "] Ignoring NetworkTransport message of size " + messageSize + " on channel " + channelId);
			return;
		}
		
		// Data and status messages are both sent reliably, on the Steam channel with the same ID
		// as the NetworkTransport channel.
		SteamNetworking.SendP2PPacket(this._steamId, messageBuffer, (uint)messageSize, EP2PSend.k_EP2PSendReliable, channelId);
	}
	
	private void _ForwardMessageToNetworkTransport(int channelId, byte[] messageBuffer, uint messageSize)
	{
		if (_destroying)
		{
			return;
		}
		
		if (messageSize <= 0)
		{
			Debug.LogWarning ("[" + Time.realtimeSinceStartup + "] Ignoring SteamP2P message of size " + messageSize + " on channel " + channelId);
			return;
		}
		
		// Channels below _channelCount carry game data; the channel equal to _channelCount carries
		// one-byte connect/disconnect status.
		if (channelId < SteamNetworkTransportTunnel._channelCount)
		{
			byte error;
			NetworkTransport.Send(SteamNetworkTransportTunnel._socketId, this._connectionId, channelId, messageBuffer, (int)messageSize, out error);
			SteamNetworkTransportTunnel._CheckNetworkTransportError(error);
		}
		else
		{
			// Status messages must be exactly one byte. _CONNECT is accepted but causes no action.
			if (messageSize != 1)
			{
				Debug.LogWarning ("[" + Time.realtimeSinceStartup + "] Received incorrect message size for connection status channel: " + messageSize);
			}
			else
			{
				// We've received a client connect/disconnect call across the Steam P2P channel. Ignore connect, disconnect when it's received.
				if (messageBuffer[0] == SteamNetworkTransportTunnel._DISCONNECT)
				{
					SteamNetworkTransportTunnel._Log("Received disconnect message from SteamP2P, disconnecting...");
					this.Cleanup();
				}
			}
		}
	}

	private void _OnError()
	{
		// Cleanup runs before the event, so handlers already see the tunnel as destroying.
		this.Cleanup ();
		if (this.error != null)
			this.error (this);
	}
	
	private void _HandleSessionRequest(P2PSessionRequest_t sessionRequest)
	{
		// Each tunnel registers its own callback and so receives every user's request; it acts
		// only on its own user.
		if (sessionRequest.m_steamIDRemote == this._steamId)
		{
			SteamNetworkTransportTunnel._Log("Accepting session request from " + this._steamId);
			if (!SteamNetworking.AcceptP2PSessionWithUser(sessionRequest.m_steamIDRemote))
				Debug.LogError("[" + Time.realtimeSinceStartup + "] Failed attempt to accept P2P Session with user " + sessionRequest.m_steamIDRemote);
		}
	}
	
	private void _HandleConnectFail(P2PSessionConnectFail_t connectFail)
	{
		// Failures for other users belong to their own tunnels.
		if (connectFail.m_steamIDRemote == this._steamId)
		{
			Debug.LogError("[" + Time.realtimeSinceStartup + "] Connection to Steam ID " + this._steamId + " failed, error: " + (EP2PSessionError)connectFail.m_eP2PSessionError);
			this._OnError ();
		}
	}
}
