/*
 * Wraps Unity's UNET NetworkServer and NetworkClient so the program can host, connect as a client,
 * disconnect and carry out host migration, raising C# events at each transition. Each StartHost
 * and Connect overload first tears down every client and any active server, then creates one
 * tracked client and registers its message handlers. While a server is active, each client connect
 * or disconnect and each NetPlayer creation rebuilds a peer list and sends it to every connection.
 * Clients store that list in peers, mark their own entry, and keep it current from authority
 * messages. Migration relies on that stored list, so peer info should arrive before
 * StartMigratedHost or ConnectMigrated is called.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using NetworkSystem = UnityEngine.Networking.NetworkSystem;
using UnityEngine.Networking.Types;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using UnityEngine.Networking.Match;

public class NetConnectionManager : ICleanup
{
	/// <summary>
	/// Port used for listening, and by the Connect and ConnectMigrated overloads that take no port.
	/// </summary>
	private const int _DEFAULT_SERVER_PORT = 9000;
	
	public int serverPort = _DEFAULT_SERVER_PORT;
	
	/// <summary>
	/// Built in the constructor with a reliable and then an unreliable channel. It is applied to
	/// the server and to every client created here.
	/// </summary>
	public HostTopology hostTopology;
	
	public event Action<NetworkClient> connect;
	
	public event Action disconnect;
	
	public event Action<NetworkConnection> clientConnect;
	
	public event Action<NetworkConnection> clientDisconnect;
	
	public event Action error;
	
	public event Action<NetworkClient> networkClientChange;
	
	public event Action migrateAsClient;
	
	public event Action migrateAsHost;
	
	public event Action<NetworkSystem.PeerInfoMessage[]> preSendPeerInfo;
	
	public bool enableLogging;
	
	/// <summary>
	/// Last peer list received from the server. It is null until the first NetworkInfo message
	/// arrives, and authority messages edit its entries in place.
	/// </summary>
	public NetworkSystem.PeerInfoMessage[] peers
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Set when a migration call starts. The host path clears it before returning; the client path
	/// clears it only when the Connect message arrives in _HandleConnected.
	/// </summary>
	public bool migrating
	{
		get;
		private set;
	}
	
	public bool migrated
	{
		get;
		private set;
	}
	
	/// <summary>
	/// The single client this manager tracks. It is set by _CreateNetworkClient,
	/// _ConnectToLocalServer or BecomeHost, and cleared by Disconnect.
	/// </summary>
	private NetworkClient _networkClient;
	
	private MatchInfo _matchInfo;
	
	/// <summary>
	/// This client's connection id on the server that sent the last peer list; it is passed to
	/// BecomeHost and SetReconnectId.
	/// </summary>
	private int _oldServerConnectionId;
	
	public NetConnectionManager()
	{
		migrating = false;
		migrated = false;
		
		ConnectionConfig connectionConfig = new ConnectionConfig();
		
		connectionConfig.AddChannel( QosType.Reliable );
		connectionConfig.AddChannel( QosType.Unreliable );
		
		// Allows at most 4 default connections.
		hostTopology = new HostTopology( connectionConfig, 4 );
		
		// This hook is static, so each new manager replaces the previous one's callback.
		NetworkIdentity.clientAuthorityCallback = _HandleAuthorityAssigned;
	}
	
	public void Cleanup()
	{
		Disconnect();
	}
	
	public void StartHost()
	{
		Disconnect();
		
		_Log("Starting Host...");
		
		// Server handlers are registered before Listen and before the local client connects, so
		// its connect goes through _HandleClientConnected.
		_RegisterServerHandlers();
		
		NetworkServer.Configure( hostTopology );
		NetworkServer.Listen( serverPort );
		
		_ConnectToLocalServer();
	}
	
	public void StartHost( MatchInfo matchInfo )
	{
		Disconnect();
		
		_Log("Starting Host...");
		
		// Kept so a later StartMigratedHost can pass the same match to BecomeHost.
		_matchInfo = matchInfo;
		
		_RegisterServerHandlers();
		
		NetworkServer.Configure( hostTopology );
		NetworkServer.Listen( matchInfo, serverPort );
		
		_ConnectToLocalServer();
	}
	
	public void Connect( EndPoint secureTunnelEndPoint )
	{
		Disconnect();
		
		_Log("Connecting to endpoint " + secureTunnelEndPoint + "...");
		
		NetworkClient networkClient = _CreateNetworkClient();
		networkClient.Connect( secureTunnelEndPoint );
	}
	
	public void Connect( MatchInfo matchInfo )
	{
		Disconnect();
		
		_Log("Connecting to matchinfo " + matchInfo + "...");
		
		_matchInfo = matchInfo;
		
		NetworkClient networkClient = _CreateNetworkClient();
		networkClient.Connect( matchInfo );
	}
	
	public void Connect( string ip )
	{
		Disconnect();
		
		_Log("Connecting to ip " + ip + "...");
		
		NetworkClient networkClient = _CreateNetworkClient();
		networkClient.Connect( ip, serverPort );
	}
	
	public void Connect( string ip, int port )
	{
		Disconnect();
		
		_Log("Connecting to ip " + ip + ":" + port + "...");
		
		NetworkClient networkClient = _CreateNetworkClient();
		networkClient.Connect( ip, port );
	}
	
	/// <summary>
	/// Unregisters handlers before shutting anything down, so the teardown does not fire this
	/// manager's disconnect or error events.
	/// </summary>
	public void Disconnect()
	{
		_Log("Disconnecting...");
		
		migrating = false;
		migrated = false;
		
		// Iterating a copy keeps the loop intact if Shutdown alters NetworkClient.allClients.
		NetworkClient[] clients = NetworkClient.allClients.ToArray();
		foreach ( NetworkClient client in clients )
		{
			_UnregisterClientHandlers( client );
			client.Disconnect();
			client.Shutdown();
		}
		
		_networkClient = null;
		
		if ( NetworkServer.active )
		{
			_UnregisterServerHandlers();
			NetworkServer.DisconnectAll();
			NetworkServer.Shutdown();
		}
		
		// Clears the reconnect id and peers that _HandlePeerInfo handed to ClientScene.
		ClientScene.SetReconnectId( -1, null );
	}
	
	/// <summary>
	/// Runs on the peer chosen to take over. It does not call Disconnect: it drops the old client's
	/// transport host, then BecomeHost turns the stored peers and _oldServerConnectionId into a new
	/// local client. The flags and the migrateAsHost event complete synchronously.
	/// </summary>
	public void StartMigratedHost()
	{
		_Log("Starting Migrated Host...");
		
		migrated = false;
		migrating = true;
		
		if ( _networkClient != null )
		{
			_UnregisterClientHandlers( _networkClient );
			_DisconnectOldClientBeforeMigration( _networkClient );
		}
		
		_RegisterServerHandlers();
		NetworkServer.Configure( hostTopology );
		
		_networkClient = NetworkServer.BecomeHost( _networkClient, serverPort, _matchInfo, _oldServerConnectionId, peers );
		
		_RegisterClientHandlers( _networkClient );
		_OnNetworkClientChange( _networkClient );
		
		migrating = false;
		migrated = true;
		
		_OnMigrateAsHost();
	}
	
	/// <summary>
	/// Used by peers that are not taking over. It suspends authority on this client's own objects,
	/// clears local players, drops the old transport host and reconnects the same client.
	/// _networkClient must be non-null, and completion happens in _HandleConnected.
	/// </summary>
	public void ConnectMigrated( string ip )
	{
		_Log("Connecting Migrated to ip " + ip + "...");
		
		migrated = false;
		migrating = true;
		
		_NotifyNetworkObjects();
		_PrepareClientForConnectMigrated( _networkClient );
		
		_networkClient.Connect( ip, serverPort );
	}
	
	public void ConnectMigrated( string ip, int port )
	{
		_Log("Connecting Migrated to ip " + ip + ":" + port + "...");
		
		migrated = false;
		migrating = true;
		
		_NotifyNetworkObjects();
		_PrepareClientForConnectMigrated( _networkClient );
		
		_networkClient.Connect( ip, port );
	}
	
	public void ConnectMigrated( EndPoint secureTunnelEndPoint )
	{
		_Log("Connecting Migrated to endpoint " + secureTunnelEndPoint + "...");
		
		migrated = false;
		migrating = true;
		
		_NotifyNetworkObjects();
		_PrepareClientForConnectMigrated( _networkClient );
		
		_networkClient.Connect( secureTunnelEndPoint );
	}
	
	public void SendPeerInfo()
	{
		_SendPeerInfo();
	}
	
	/// <summary>
	/// Only the first peer entry marked isHost is examined, and an empty array is returned if no
	/// peer list has arrived. Example: the host entry lists netIds 3 and 7, and NetPlayer.players
	/// holds 3, 5 and 7; the result is 3 and 7, in players order.
	/// </summary>
	public NetPlayer[] GetHostNetPlayers()
	{
		List<NetPlayer> playerList = new List<NetPlayer>();
		
		if ( this.peers == null )
		{
			return playerList.ToArray();
		}
		
		foreach ( NetworkSystem.PeerInfoMessage peer in this.peers )
		{
			if ( peer.isHost )
			{
				foreach ( NetPlayer player in NetPlayer.players )
				{
					// A host entry with no objects has null playerIds, which is treated as empty.
					foreach ( NetworkSystem.PeerInfoPlayer peerPlayer in peer.playerIds ?? new NetworkSystem.PeerInfoPlayer[0] )
					{
						if ( peerPlayer.netId.Value == player.netId.Value )
						{
							playerList.Add( player );
							break;
						}
					}
				}
				
				break;
			}
		}
		
		return playerList.ToArray();
	}
	
	private NetworkClient _ConnectToLocalServer()
	{
		_Log("Connecting to Local Server...");
		
		// Handlers come off the old client before the field is replaced, so it stops reporting to
		// this manager.
		if ( _networkClient != null )
		{
			_UnregisterClientHandlers( _networkClient );
		}
		
		_networkClient = ClientScene.ConnectLocalServer();
		
		_RegisterClientHandlers( _networkClient );
		
		return _networkClient;
	}
	
	/// <summary>
	/// Does not unregister a previous client; in the code shown, every caller runs Disconnect
	/// first.
	/// </summary>
	private NetworkClient _CreateNetworkClient()
	{
		_networkClient = new NetworkClient();
		_networkClient.Configure( hostTopology );
		
		_RegisterClientHandlers( _networkClient );
		
		return _networkClient;
	}
	
	private void _RegisterClientHandlers( NetworkClient networkClient )
	{
		networkClient.RegisterHandler( MsgType.Connect, _HandleConnected );
		networkClient.RegisterHandler( MsgType.Disconnect, _HandleDisconnected );
		networkClient.RegisterHandler( MsgType.Error, _HandleError );
		networkClient.RegisterHandlerSafe( MsgType.NetworkInfo, _HandlePeerInfo );
		networkClient.RegisterHandlerSafe( MsgType.PeerClientAuthority, _HandlePeerAuthorityMessage );
	}
	
	private void _UnregisterClientHandlers( NetworkClient networkClient )
	{
		networkClient.UnregisterHandler( MsgType.Connect );
		networkClient.UnregisterHandler( MsgType.Disconnect );
		networkClient.UnregisterHandler( MsgType.Error );
		networkClient.UnregisterHandler( MsgType.NetworkInfo );
		networkClient.UnregisterHandler( MsgType.PeerClientAuthority );
	}
	
	private void _RegisterServerHandlers()
	{
		NetPlayer.create += _HandleNetPlayerCreated;
		NetworkServer.RegisterHandler( MsgType.Connect, _HandleClientConnected );
		NetworkServer.RegisterHandler( MsgType.Disconnect, _HandleClientDisconnected );
		NetworkServer.RegisterHandler( MsgType.Error, _HandleError );
	}
	
	private void _UnregisterServerHandlers()
	{
		// Pairs with _RegisterServerHandlers. Disconnect calls it only while the server is active.
		NetPlayer.create -= _HandleNetPlayerCreated;
		NetworkServer.UnregisterHandler( MsgType.Connect );
		NetworkServer.UnregisterHandler( MsgType.Disconnect );
		NetworkServer.UnregisterHandler( MsgType.Error );
	}
	
	/// <summary>
	/// Does nothing unless a server is running. It builds one entry per non-null connection,
	/// listing the objects that connection controls.
	/// </summary>
	private void _SendPeerInfo()
	{
		if ( !NetworkServer.active )
		{
			return;
		}
		
		_Log("Sending Peer Info...");
		
		NetworkSystem.PeerListMessage peerListMessage = new NetworkSystem.PeerListMessage();
		
		List<NetworkSystem.PeerInfoMessage> peers = new List<NetworkSystem.PeerInfoMessage>();
		
		for ( int i = 0; i < NetworkServer.connections.Count; ++i )
		{
			NetworkConnection connection = NetworkServer.connections[ i ];
			
			if ( connection != null )
			{
				string address;
				int port;
				NetworkID networkId;
				NodeID node;
				byte error;
				NetworkTransport.GetConnectionInfo( NetworkServer.serverHostId, connection.connectionId, out address, out port, out networkId, out node, out error );
				
				address = address.Replace("::ffff:", string.Empty);
				
				NetworkSystem.PeerInfoMessage peerInfo = new NetworkSystem.PeerInfoMessage();
				peerInfo.connectionId = connection.connectionId;
				
				// The host's own local connection is marked with "<host>", the listen port and
				// isHost.
				if ( NetworkServer.localConnections.Contains( connection ) )
				{
					peerInfo.address = "<host>";
					peerInfo.port = NetworkServer.listenPort;
					peerInfo.isHost = true;
				}
				else
				{
					peerInfo.address = address;
					peerInfo.port = port;
					peerInfo.isHost = false;
				}
				
				List<NetworkSystem.PeerInfoPlayer> peerInfoPlayers = new List<NetworkSystem.PeerInfoPlayer>();
				
				foreach ( NetPlayer player in NetPlayer.players )
				{
					if ( player.connectionToClient != null && player.connectionToClient.connectionId == connection.connectionId )
					{
						NetworkSystem.PeerInfoPlayer netPlayer = new NetworkSystem.PeerInfoPlayer();
						netPlayer.netId = player.netId;
						netPlayer.playerControllerId = player.playerControllerId;
						peerInfoPlayers.Add( netPlayer );
					}
				}
				
				// Also records other active objects the client owns. The -1 check skips player
				// objects, which the loop above already added.
				if ( connection.clientOwnedObjects != null )
				{
					foreach( NetworkInstanceId netId in connection.clientOwnedObjects )
					{
						GameObject networkObject = NetworkServer.FindLocalObject( netId );
						if ( networkObject != null  && networkObject.activeSelf )
						{
							NetworkIdentity identity = networkObject.GetComponent<NetworkIdentity>();
							
							if ( identity.playerControllerId == -1 )
							{
								NetworkSystem.PeerInfoPlayer netPlayer = new NetworkSystem.PeerInfoPlayer();
								netPlayer.netId = netId;
								netPlayer.playerControllerId = -1;
								peerInfoPlayers.Add( netPlayer );
							}
						}
					}
				}
				
				// playerIds stays null for a connection with no objects, so readers must check for
				// null.
				if ( peerInfoPlayers.Count > 0 )
				{
					peerInfo.playerIds = peerInfoPlayers.ToArray();
				}
				
				peers.Add( peerInfo );
			}
		}
		
		peerListMessage.peers = peers.ToArray();
		
		if ( peerListMessage.peers.Length > 0 )
		{
			_OnPreSendPeerInfo( peerListMessage.peers );
			
			foreach ( NetworkConnection connection in NetworkServer.connections )
			{
				if ( connection != null )
				{
					// Local connections are included even when isConnected is false.
					if ( connection.isConnected || NetworkServer.localConnections.Contains( connection ) )
					{
						// The same message object is reused, but the id is overwritten before each
						// Send so that each receiver learns its own connection id.
						peerListMessage.oldServerConnectionId = connection.connectionId;
						connection.Send( MsgType.NetworkInfo, peerListMessage );
					}
				}
			}
		}
		else
		{
			_Log("No peers to send...");
		}
	}
	
	private void _PrepareClientForConnectMigrated( NetworkClient networkClient )
	{
		// Clear local players
		ClientScene.localPlayers.Clear();
		
		_DisconnectOldClientBeforeMigration( networkClient );
	}
	
	private void _DisconnectOldClientBeforeMigration( NetworkClient networkClient )
	{
		// By disconnecting, disowns objects (so server won't destroy them),
		// and we don't want to timeout until we migrate,
		// and we don't want to interrupt local connections (such as being both host and client at the same time)
		// we have to disconnect and remove the old host.
		int hostId = networkClient.connection.hostId;
		networkClient.connection.Disconnect();
		NetworkTransport.RemoveHost( hostId );
	}
	
	/// <summary>
	/// Uses only this client's own entry (isYou), so just the objects it controlled are told to
	/// suspend authority.
	/// </summary>
	private void _NotifyNetworkObjects()
	{
		if ( peers != null )
		{
			foreach ( NetworkSystem.PeerInfoMessage peer in peers )
			{
				if ( peer.isYou && peer.playerIds != null )
				{
					foreach ( NetworkSystem.PeerInfoPlayer playerId in peer.playerIds )
					{
						GameObject networkObject = ClientScene.FindLocalObject( playerId.netId );
						if ( networkObject != null )
						{
							NetworkObject networkMonoBehavior = networkObject.GetComponent<NetworkObject>();
							if ( networkMonoBehavior != null )
							{
								networkMonoBehavior.OnSuspendAuthority();
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Each _On method below raises its event only when a handler is subscribed, avoiding a call on
	/// a null delegate.
	/// </summary>
	private void _OnConnect( NetworkClient networkClient )
	{
		if ( this.connect != null )
		{
			this.connect( networkClient );
		}
	}
	
	private void _OnDisconnect()
	{
		if ( this.disconnect != null )
		{
			this.disconnect();
		}
	}
	
	private void _OnClientConnect( NetworkConnection conn )
	{
		if ( this.clientConnect != null )
		{
			this.clientConnect( conn );
		}
	}
	
	private void _OnClientDisconnect( NetworkConnection conn )
	{
		if ( clientDisconnect != null )
		{
			clientDisconnect( conn );
		}
	}
	
	private void _OnError()
	{
		if ( this.error != null )
		{
			this.error();
		}
	}
	
	private void _OnNetworkClientChange( NetworkClient networkClient )
	{
		if ( this.networkClientChange != null )
		{
			this.networkClientChange( networkClient );
		}
	}
	
	private void _OnMigrateAsClient()
	{
		if ( this.migrateAsClient != null )
		{
			this.migrateAsClient();
		}
	}
	
	private void _OnMigrateAsHost()
	{
		if ( this.migrateAsHost != null )
		{
			this.migrateAsHost();
		}
	}
	
	private void _OnPreSendPeerInfo( NetworkSystem.PeerInfoMessage[] newPeers )
	{
		if ( this.preSendPeerInfo != null )
		{
			this.preSendPeerInfo( newPeers );
		}
	}
	
	private void _LogPeers( NetworkSystem.PeerInfoMessage[] peersToLog = null )
	{
		if ( !this.enableLogging )
		{
			return;
		}
		
		// With no argument, the stored peer list is logged. Nothing is logged when both are null.
		if ( peersToLog == null )
		{
			peersToLog = this.peers;
		}
		
		if ( peersToLog != null )
		{
			string log = "Current known peers:\n";
			foreach( NetworkSystem.PeerInfoMessage peer in peersToLog )
			{
				log += peer + "\n\tPlayerIds:\n";
				if ( peer.playerIds != null && peer.playerIds.Length > 0 )
				{
					foreach( NetworkSystem.PeerInfoPlayer playerId in peer.playerIds )
					{
						log += "\t\t" + playerId.netId.Value + ": " + playerId.playerControllerId + "\n";
					}
				}
				else
				{
					log += "\t\t<none>\n";
				}
			}
			
			_Log( log );
		}
	}
	
	/// <summary>
	/// Every message is dropped unless enableLogging is set. Error logs elsewhere in this class
	/// call Debug.LogError directly and ignore the flag.
	/// </summary>
	private void _Log( string message, GameObject gameObject = null )
	{
		if ( !this.enableLogging )
		{
			return;
		}
		
		if ( gameObject != null )
		{
			Debug.Log( message, gameObject );
		}
		else
		{
			Debug.Log( message );
		}
	}
	
	/// <summary>
	/// connect is raised first; if a ConnectMigrated call is pending, this arrival completes it and
	/// raises migrateAsClient.
	/// </summary>
	private void _HandleConnected( NetworkMessage msg )
	{
		_Log("Connected!");
		
		this._OnConnect( _networkClient );
		
		if ( migrating )
		{
			migrating = false;
			migrated = true;
			_OnMigrateAsClient();
		}
	}
	
	private void _HandleDisconnected( NetworkMessage msg )
	{
		Debug.LogError("Disconnected!");
		
		this._OnDisconnect();
	}
	
	/// <summary>
	/// The peer list is resent before clientConnect, so every peer already knows the new connection
	/// when listeners run.
	/// </summary>
	private void _HandleClientConnected( NetworkMessage msg )
	{
		_Log("Client Connected");
		
		this._SendPeerInfo();
		
		this._OnClientConnect( msg.conn );
	}
	
	private void _HandleClientDisconnected( NetworkMessage msg )
	{
		_Log("Client Disconnected");
		
		this._SendPeerInfo();
		
		this._OnClientDisconnect( msg.conn );
	}
	
	private void _HandleError( NetworkMessage msg )
	{
		NetworkSystem.ErrorMessage errorMessage = msg.ReadMessage<NetworkSystem.ErrorMessage>();
		// Shows the numeric code and its NetworkError name; Enum.GetName gives null for codes
		// outside the enum.
		Debug.LogError("Received error [" + errorMessage.errorCode + "] - " + Enum.GetName( typeof( NetworkError ), errorMessage.errorCode )  );
		
		this._OnError();
	}
	
	/// <summary>
	/// A new player changes the object lists, so every peer gets a fresh list.
	/// </summary>
	private void _HandleNetPlayerCreated( NetPlayer player )
	{
		this._SendPeerInfo();
	}
	
	private void _HandlePeerInfo( NetworkMessage msg )
	{
		_Log("Received Peer Info...");
		
		NetworkSystem.PeerListMessage peerInfoMessageList = msg.ReadMessage<NetworkSystem.PeerListMessage>();
		
		// Replaces the whole list rather than merging. Any isYou mark and authority edits from the
		// previous list are lost.
		peers = peerInfoMessageList.peers;
		
		_oldServerConnectionId = peerInfoMessageList.oldServerConnectionId;
		
		// Example: the server stamps id 2 on the copy it sends to connection 2, so the entry whose
		// connectionId is 2 is flagged isYou.
		foreach ( NetworkSystem.PeerInfoMessage peerInfoMessage in peers )
		{
			if ( peerInfoMessage.connectionId == _oldServerConnectionId )
			{
				peerInfoMessage.isYou = true;
				break;
			}
		}
		
		// A client that is also the host does not set a reconnect id.
		if ( !NetworkServer.active )
		{
			ClientScene.SetReconnectId( _oldServerConnectionId, peers );
		}
		
		_LogPeers();
	}
	
	/// <summary>
	/// Server side: each authority grant or removal on an active object is broadcast to every
	/// non-null connection, including the one that gained or lost it.
	/// </summary>
	private void _HandleAuthorityAssigned( NetworkConnection conn, NetworkIdentity uv, bool authorityState )
	{
		if ( uv.gameObject == null || !uv.gameObject.activeSelf )
		{
			return;
		}
		
		NetworkSystem.PeerAuthorityMessage peerAuthorityMessage = new NetworkSystem.PeerAuthorityMessage();
		peerAuthorityMessage.connectionId = conn.connectionId;
		peerAuthorityMessage.netId = uv.netId;
		peerAuthorityMessage.authorityState = authorityState;
		
		for ( int i = 0; i < NetworkServer.connections.Count; ++i )
		{
			NetworkConnection conn_ = NetworkServer.connections[ i ];
			
			if ( conn_ != null )
			{
				conn_.Send( MsgType.PeerClientAuthority, peerAuthorityMessage );
			}
		}
	}
	
	/// <summary>
	/// Client side: the sender's entry gains a netId with controller -1 or loses its first match.
	/// If this client gained authority, the object resumes it; if it is not found locally,
	/// ObjectDestroy is sent back on the message's connection. Messages are ignored until peer info
	/// has arrived.
	/// </summary>
	private void _HandlePeerAuthorityMessage( NetworkMessage netMsg )
	{
		if ( peers == null )
		{
			return;
		}
		
		_Log("Received Peer Authority...");
		
		NetworkSystem.PeerAuthorityMessage peerAuthorityMessage = netMsg.ReadMessage<NetworkSystem.PeerAuthorityMessage>();
		
		bool isYou = false;
		foreach ( NetworkSystem.PeerInfoMessage peer in peers )
		{
			if ( peer.connectionId == peerAuthorityMessage.connectionId )
			{
				// Works on a list copy, then writes the result back as a new array.
				List<NetworkSystem.PeerInfoPlayer> playerIds = new List<NetworkSystem.PeerInfoPlayer>();
				
				if ( peer.playerIds != null )
					playerIds.AddRange( peer.playerIds );
				
				if ( peerAuthorityMessage.authorityState )
				{
					foreach ( NetworkSystem.PeerInfoPlayer p in playerIds )
					{
						if ( p.netId == peerAuthorityMessage.netId )
						{
							// Already on record as having authority
							return;
						}
					}
					
					NetworkSystem.PeerInfoPlayer peerInfoPlayer = new NetworkSystem.PeerInfoPlayer();
					peerInfoPlayer.netId = peerAuthorityMessage.netId;
					peerInfoPlayer.playerControllerId = -1;
					
					playerIds.Add( peerInfoPlayer );
				}
				else
				{
					foreach ( NetworkSystem.PeerInfoPlayer p in playerIds )
					{
						if ( p.netId == peerAuthorityMessage.netId )
						{
							playerIds.Remove( p );
							// The loop exits right after Remove, so enumeration never continues
							// over the changed list.
							break;
						}
					}
				}
				
				peer.playerIds = playerIds.ToArray();
				isYou = peer.isYou;
				break;
			}
		}
		
		if ( isYou )
		{
			// Handle gaining authority of an object
			if ( peerAuthorityMessage.authorityState )
			{
				GameObject authorizedObject = ClientScene.FindLocalObject( peerAuthorityMessage.netId );
				
				if ( authorizedObject != null )
				{
					NetworkObject networkMonoBehavior = authorizedObject.GetComponent<NetworkObject>();
					
					if ( networkMonoBehavior != null )
					{
						networkMonoBehavior.OnResumeAuthority();
					}
				}
				else
				{
					netMsg.conn.Send( MsgType.ObjectDestroy, new DestroyObjectMessage( peerAuthorityMessage.netId ) );
				}
			}
		}
		
		_LogPeers();
	}
}
