/*
 * Wraps Unity's UNet networking in one long-lived singleton. It owns a NetConnectionManager and a
 * SteamMatchMaker, subscribes to their events and re-raises them as its own public events. Setup
 * is lazy: Start or the first matchmaking call runs _Init once, which registers spawnable prefabs,
 * keeps the object across scene loads and wires the handlers. When a connection comes up, server
 * message handlers are registered, a state message helper is built and one player is requested per
 * local player. Matchmaker errors and disconnects set a flag that stays set until
 * ConsumeMatchmakerError reads and clears it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Networking;
using U = UnityEngine.Networking;
using NS = UnityEngine.Networking.NetworkSystem;

public class NetManager : MonoBehaviourSingleton<NetManager> {
	/// <summary>
	/// Custom message ids registered on NetworkServer for transform and scale sync. They must stay
	/// distinct from every other id registered there, because handlers are keyed by id alone.
	/// </summary>
	const short TRANSFORM_SYNC_MSG_ID = 110;
	const short SCALE_SYNC_MSG_ID = 113;

	/// <summary>
	/// Guard that keeps _Init from running twice. Cleanup never resets it.
	/// </summary>
	bool _initialized;
	AbstractMatchMaker _matchMaker;
	NetConnectionManager _netConnectionManager;
	/// <summary>
	/// How many players this machine adds when the connection comes up. FindMatch, CreateMatch and
	/// JoinInvitedSession set it. Join does not, so Join reuses the last stored value.
	/// </summary>
	int _localPlayerAmount;
	/// <summary>
	/// Sticky flag. Matchmaker error and disconnect handlers set it, and only
	/// ConsumeMatchmakerError clears it.
	/// </summary>
	bool _matchmakerHadErrorOrDisconnect;

	/// <summary>
	/// Resource name of the player prefab. _Init registers it for spawning and _AddPlayerObject
	/// instantiates it once per added player.
	/// </summary>
	public string playerResource = "NET_PLAYER_OBJECT";
	public NetworkClient networkClient {get; private set;}
	public NetworkMessageHelper<NS.StringMessage> stateMessageHelper {get; private set;}

	//Game
	public string gameMode{get; private set;}

	/// <summary>
	/// Resource names queued by RegisterResource, so names added before initialization are still
	/// registered when _Init runs.
	/// </summary>
	List<string> _resources = new List<string>();
	
	//Public Properties ---------------------
	public bool connected {get{return (U.NetworkServer.active || (networkClient != null && networkClient.isConnected));}}
	/// <summary>
	/// These properties forward to the matchmaker and fall back to false or 0 when it does not
	/// exist, which is the case before _Init or after Cleanup.
	/// </summary>
	public bool connectionAvailable{get{return _GetConnectionAvailable();}}
	public bool openToNewPlayers{get{return _GetOpenToNewPlayers();} set{_SetOpenToNewPlayers(value);}}
	public int eloScore{get{return _GetEloScore();}}
	public bool migrated{get{return (_netConnectionManager != null && _netConnectionManager.migrated);}}
	public bool inPrivateSession{get{return (_matchMaker != null && _matchMaker.inPrivateSession);}}
	public string matchMakingSessionId{get{return (_matchMaker != null) ? _matchMaker.sessionId : null;}}

	public event Action connect;
	public event Action disconnect;
	public event Action<NetworkConnection> clientConnect;
	public event Action<NetworkConnection> clientDisconnect;
	public event Action noMatchFound;
	public event Action<AbstractMatchData> matchFound;
	public event Action error;
	public event Action<U.NetworkClient> networkClientChange;
	public event Action migrateAsClient;
	public event Action migrateAsHost;
	public event Action<string> joinFail;
	public event Action matchmakerDisconnect;
	public event Action matchmakerError;

	//Unity Event Functions -----------------
	void Start() {
		// Makes sure initialization happens even if no matchmaking call arrives first.
		_CheckInit();
	}

	//Init ------------------------------
	void _Init() {
		// Repeat calls return here, so handlers are never subscribed twice.
		if(_initialized) {
			return;
		}

		//Register players
		RegisterPrefab(ResourceManager.instance.GetByName(playerResource));

		//Register resources
		foreach(string name in _resources) {
			RegisterPrefab(ResourceManager.instance.GetByName(name));
		}

		// Keeps this object, and the connections it owns, alive when scenes change.
		DontDestroyOnLoad(gameObject);

		//Set the connections up
		_netConnectionManager = new NetConnectionManager();
		_netConnectionManager.connect += _HandleConnected;
		_netConnectionManager.disconnect += _HandleDisconnected;
		_netConnectionManager.clientConnect += _HandleClientConnected;
		_netConnectionManager.clientDisconnect += _HandleClientDisconnected;
		_netConnectionManager.error += _HandleError;
		_netConnectionManager.networkClientChange += _HandleNetworkClientChanged;
		_netConnectionManager.migrateAsClient += _HandleMigratedAsClient;
		_netConnectionManager.migrateAsHost += _HandleMigratedAsHost;

		//Matchmaker
		_matchMaker = new SteamMatchMaker ();
		_matchMaker.SetNetConnectionManager (_netConnectionManager);		
		_matchMaker.noMatchFound += _HandleNoMatchFound;
		_matchMaker.matchFound += _HandleMatchFound;
		_matchMaker.disconnect += _HandleMatchMakerDisconnect;
		_matchMaker.error += _HandleMatchMakerError;
		_matchMaker.connectionError += _HandleMatchMakerConnectionError;
		_matchMaker.joinFailed += _HandleMatchMakerJoinFailed;

		// Must come after the matchmaker is created, because the setter does nothing while
		// _matchMaker is null.
		openToNewPlayers = true;

		//End
		_initialized = true;
	}

	/// <summary>
	/// Unregisters server handlers, detaches every subscription and disposes both managers and the
	/// message helper. The fields are nulled so the properties report defaults. _initialized stays
	/// true, so _CheckInit will not rebuild the managers afterwards.
	/// </summary>
	public override void Cleanup() {
		_UnregisterServerHandlers();

		//Net Connection Manager
		if(_netConnectionManager != null) {
			_netConnectionManager.connect -= _HandleConnected;
			_netConnectionManager.disconnect -= _HandleDisconnected;
			_netConnectionManager.clientConnect -= _HandleClientConnected;
			_netConnectionManager.clientDisconnect -= _HandleClientDisconnected;
			_netConnectionManager.error -= _HandleError;
			_netConnectionManager.networkClientChange -= _HandleNetworkClientChanged;
			_netConnectionManager.migrateAsClient -= _HandleMigratedAsClient;
			_netConnectionManager.migrateAsHost -= _HandleMigratedAsHost;
			_netConnectionManager.Cleanup();
			_netConnectionManager = null;
		}

		//Matchmaker
		if (_matchMaker != null) {
			_matchMaker.noMatchFound -= _HandleNoMatchFound;
			_matchMaker.matchFound -= _HandleMatchFound;
			_matchMaker.disconnect -= _HandleMatchMakerDisconnect;
			_matchMaker.error -= _HandleMatchMakerError;
			_matchMaker.connectionError -= _HandleMatchMakerConnectionError;
			_matchMaker.joinFailed -= _HandleMatchMakerJoinFailed;
			_matchMaker.Cleanup ();
			_matchMaker = null;
		}

		//Network Message Helpers
		if(stateMessageHelper != null) {
			stateMessageHelper.Cleanup();
			stateMessageHelper = null;
		}
	}

	//Loop ------------------------------
	public void Update() {
		// The matchmaker is polled each frame only when it implements IUpdatable.
		if(_matchMaker != null && _matchMaker is IUpdatable) {
			((IUpdatable)_matchMaker).Update();
		}
	}

	//Resources -------------------------
	public void RegisterResource(string resourceName) {
		// Every name is recorded, even after initialization, and duplicates are not filtered out.
		_resources.Add(resourceName);

		// After _Init the prefab is registered at once. Before it, registration waits for _Init to
		// walk _resources.
		if(_initialized) {
			RegisterPrefab(ResourceManager.instance.GetByName(resourceName));
		}
	}

	//Spawning --------------------------
	public void RegisterPrefab(GameObject prefab) {
		U.ClientScene.RegisterPrefab(prefab);
	}

	/// <summary>
	/// Registers custom spawn and unspawn delegates. When the prefab has a NetworkIdentity, the
	/// same delegates are also registered under its assetId.
	/// </summary>
	public void RegisterPrefab(GameObject prefab, U.SpawnDelegate spawnDelegate, U.UnSpawnDelegate unspawnDelegate) {
		U.ClientScene.RegisterPrefab(prefab, spawnDelegate, unspawnDelegate);
		NetworkIdentity networkIdentity = prefab.GetComponent<NetworkIdentity>();
		if(networkIdentity != null) {
			U.ClientScene.RegisterSpawnHandler(networkIdentity.assetId, spawnDelegate, unspawnDelegate);
		}
	}

	//Public Methods --------------------
	public void FindMatch(
		bool regional, int localPlayerAmount, string selectedWorld = null, string selectedType = null, 
		string selectedMatchType = null, int eloScore = 0, int eloSearchRange = 0) {
		_CheckInit();
		// Stored before searching, because _HandleConnected reads it later, when the connection is
		// established.
		_localPlayerAmount = localPlayerAmount;
		_matchMaker.FindMatch(regional, localPlayerAmount, selectedWorld, selectedType, selectedMatchType, eloScore, eloSearchRange);
	}

	public void CreateMatch(int localPlayerAmount, string gameName, string world, string type, string matchType, int eloScore, bool privateMatch) {
		_CheckInit();
		_localPlayerAmount = localPlayerAmount;
		_matchMaker.CreateMatch(gameName, world, type, matchType, eloScore, privateMatch);
	}

	public void Join(AbstractMatchData matchData) {
		_CheckInit();
		_matchMaker.Join(matchData);
	}

	/// <summary>
	/// Tears down in order: the message helper, then the matchmaker, then the connection manager.
	/// </summary>
	public void Disconnect() {
		_CheckInit();
		_CleanupNetworkMessageHelpers();
		_matchMaker.Disconnect();

		//This always has to be last so the client can do a final cleanup
		_netConnectionManager.Disconnect();
	}

	public void Invite() {
		_CheckInit();
		_matchMaker.Invite();
	}

	public void InviteIds(string[] inviteIds, string message) {
		_CheckInit();
		_matchMaker.InviteIds(inviteIds, message);
	}

	public void JoinInvitedSession(int localPlayerAmount = 1) {
		_CheckInit();
		_localPlayerAmount = localPlayerAmount;
		_matchMaker.JoinInvitedSession();
	}

	/// <summary>
	/// Scans every object in the client scene. An object listed in any peer's playerIds is kept.
	/// Any other object is destroyed only if its NetworkObject names an originating player that
	/// NetPlayer can still find. Objects without a NetworkObject are left alone.
	/// </summary>
	public void CleanupOrphanedObjects() {
		List<GameObject> objectsToDestroy = new List<GameObject>();

		//for each object
		foreach (NetworkInstanceId netId in ClientScene.objects.Keys) {
			// Starts as true and is cleared as soon as some peer claims this netId.
			bool hasSource = true;

			//check if theres one that belongs to a known peer player
			foreach(NS.PeerInfoMessage peerInfoMessage in _netConnectionManager.peers) {
				// Peers with no player list are skipped.
				if(peerInfoMessage.playerIds != null) {
					foreach(NS.PeerInfoPlayer peerInfoPlayer in peerInfoMessage.playerIds) {
						if(peerInfoPlayer.netId == netId) {
							hasSource = false;
							break;
						}
					}
					// Leaves the peer loop once a match is found, so later peers are not scanned.
					if(!hasSource) {
						break;
					}
				}
			}

			//add those to a list
			if(hasSource) {
				NetworkIdentity networkIdentity = ClientScene.objects[netId];
				if(networkIdentity != null) {
					//Don't destroy transient objects, as some of them might not be spawned and associated with a player yet
					NetworkObject netObj = networkIdentity.GetComponent<NetworkObject>();
					if(netObj != null && NetPlayer.GetPlayerByNetId(netObj.originatingPlayerNetId) != null) {
						objectsToDestroy.Add(networkIdentity.gameObject);
					}
				}
			}
		}

		//destroy all those objects
		foreach(GameObject obj in objectsToDestroy) {
			Destroy(obj);
		}
	}

	public void CleanupObjects() {
		U.ClientScene.DestroyAllClientObjects();
	}

	/// <summary>
	/// Destroys the host's NetPlayer objects first, then asks the matchmaker to start migration.
	/// </summary>
	public void StartHostMigration() {
		_CheckInit();
		foreach(NetPlayer player in _netConnectionManager.GetHostNetPlayers()) {
			Destroy(player.gameObject);
		}
		_matchMaker.StartHostMigration();
	}

	//Returns true if error or disconnect has happened since the last time this was called
	public bool ConsumeMatchmakerError() {
		// Read-and-clear: two calls in a row after one error return true, then false.
		bool hadErrorOrDisconnect = _matchmakerHadErrorOrDisconnect;
		_matchmakerHadErrorOrDisconnect = false;
		return hadErrorOrDisconnect;
	}

	void _CheckInit() {
		if(!_initialized) {
			_Init();
		}
	}

	//Network Event Handlers --------------
	void _RegisterServerHandlers() {
		// Runs on every connect. The handlers are removed only in Cleanup.
		U.NetworkServer.RegisterHandler(U.MsgType.AddPlayer, _HandlePlayerAddedMessage);
		U.NetworkServer.RegisterHandler(U.MsgType.ReconnectPlayer, _HandlePlayerReconnectedMessage);
		U.NetworkServer.RegisterHandler(TRANSFORM_SYNC_MSG_ID, _HandleTransfromMessage);
		U.NetworkServer.RegisterHandler(SCALE_SYNC_MSG_ID, _HandleScaleMessage);
	}

	void _UnregisterServerHandlers() {
		U.NetworkServer.UnregisterHandler(U.MsgType.AddPlayer);
		U.NetworkServer.UnregisterHandler(U.MsgType.ReconnectPlayer);
		U.NetworkServer.UnregisterHandler(TRANSFORM_SYNC_MSG_ID);
		U.NetworkServer.UnregisterHandler(SCALE_SYNC_MSG_ID);
	}

	//Sub Element Managers ---------------
	void _SetupNetworkMessageHelpers() {
		// Disposes any previous helper first, so a second connect leaves only one helper alive.
		_CleanupNetworkMessageHelpers();
		stateMessageHelper = new NetworkMessageHelper<NS.StringMessage>(VALIDATION_ID.STRING_SYNCER_0, true);
		stateMessageHelper.authoritative = true;
	}

	void _CleanupNetworkMessageHelpers() {
		if(stateMessageHelper != null) {
			stateMessageHelper.Cleanup();
			stateMessageHelper = null;
		}
	}

	void _AddPlayerObject(NetworkConnection conn, short playerControllerId) {
		GameObject player = ResourceManager.instance.InstantiateByName(playerResource);
		// Name built from connection and controller ids; connection 3 with controller 1 gives
		// "NetPlayer_3_1".
		player.name = "NetPlayer_"+conn.connectionId+"_"+playerControllerId;
		NetworkServer.AddPlayerForConnection(conn, player, playerControllerId);
	}

	//Event Dispatchers ------------------
	void _OnConnect() {
		// Each dispatcher checks for null, because an event with no subscribers is null and
		// invoking it would throw.
		if(connect != null) {
			connect();
		}
	}

	void _OnDisconnect() {
		if(disconnect != null) {
			disconnect();
		}
	}

	protected void _OnJoinFail(string errorCode) {
		if(joinFail != null) {
			joinFail(errorCode);
		}
	}

	void _OnClientConnect(NetworkConnection conn) {
		if(clientConnect != null) {
			clientConnect(conn);
		}
	}

	void _OnClientDisconnect(NetworkConnection conn) {
		if(clientDisconnect != null) {
			clientDisconnect(conn);
		}
	}

	void _OnNoMatchFound() {
		if(noMatchFound != null) {
			noMatchFound();
		}
	}

	void _OnMatchFound(AbstractMatchData matchData) {
		if(matchFound != null) {
			matchFound(matchData);
		}
	}

	void _OnError() {
		if(error != null) {
			error();
		}
	}

	void _OnMatchmakerDisconnect() {
		if(matchmakerDisconnect != null) {
			matchmakerDisconnect();
		}
	}

	void _OnMatchmakerError() {
		if(matchmakerError != null) {
			matchmakerError();
		}
	}

	void _OnNetworkClientChange(U.NetworkClient networkClient) {
		if(networkClientChange != null) {
			networkClientChange(networkClient);
		}
	}

	void _OnMigrateAsClient() {
		if(migrateAsClient != null) {
			migrateAsClient();
		}
	}

	void _OnMigrateAsHost() {
		if(migrateAsHost != null) {
			migrateAsHost();
		}
	}

	//Event Handlers -------------------------
	void _HandleNoMatchFound() {
		_OnNoMatchFound();
	}

	void _HandleMatchFound(AbstractMatchData matchData) {
		_OnMatchFound(matchData);
	}

	void _HandleMatchMakerDisconnect() {
		// The flag is set before the event fires, so a subscriber that calls
		// ConsumeMatchmakerError sees true.
		_matchmakerHadErrorOrDisconnect = true;
		_OnMatchmakerDisconnect();
	}

	void _HandleMatchMakerError() {
		_matchmakerHadErrorOrDisconnect = true;
		_OnMatchmakerError();
	}
	
	void _HandleMatchMakerConnectionError() {
		_OnError();
	}

	void _HandleConnected(NetworkClient networkClientIn) {
		// The client is stored first, because the player loop below uses its connection and
		// subscribers may read it.
		networkClient = networkClientIn;

		_RegisterServerHandlers();

		_SetupNetworkMessageHelpers();
		// Requests controller ids 0 through _localPlayerAmount minus one. With 2 local players,
		// ids 0 and 1 are requested.
		for(int i = 0; i < _localPlayerAmount; i++) {
			ClientScene.AddPlayer(networkClient.connection, (short)i);
		}

		_OnConnect();
	}

	void _HandleDisconnected() {
		_OnDisconnect();
	}

	void _HandleClientConnected(NetworkConnection conn) {
		// A connection is refused when there is no matchmaker. With a matchmaker, it is refused
		// only if new connections are disallowed and no migration is in progress, so migrating
		// peers can always rejoin.
		if(_matchMaker == null || (!_matchMaker.newConnectionsAllowed && !_netConnectionManager.migrating)) {
			conn.Disconnect();
		} else {
			_OnClientConnect(conn);
		}
	}

	void _HandleClientDisconnected(NetworkConnection conn) {
		// Players owned by the connection are destroyed before subscribers hear of the disconnect.
		NetPlayer.DestroyPlayersForConnection(conn);
		_OnClientDisconnect(conn);
	}

	void _HandleError() {
		_OnError();
	}

	void _HandleNetworkClientChanged(U.NetworkClient networkClientIn) {
		networkClient = networkClientIn;
		_OnNetworkClientChange(networkClient);
	}

	void _HandleMigratedAsClient() {
		_OnMigrateAsClient();
	}

	void _HandleMigratedAsHost() {
		_OnMigrateAsHost();
	}

	void _HandleMatchMakerJoinFailed(string errorCode) {
		_OnJoinFail(errorCode);
	}

	void _HandlePlayerAddedMessage(NetworkMessage msg) {
		U.NetworkSystem.AddPlayerMessage addPlayerMessage = msg.ReadMessage<U.NetworkSystem.AddPlayerMessage>();

		// Unlike client connects, add-player requests get no migration exception. The message is
		// read before this check whether or not it is accepted.
		if(_matchMaker == null || !_matchMaker.newConnectionsAllowed) {
			msg.conn.Disconnect();
		} else {
			_AddPlayerObject(msg.conn, addPlayerMessage.playerControllerId);
		}
	}

	void _HandlePlayerReconnectedMessage(NetworkMessage msg) {
		NS.ReconnectMessage reconnectMessage = msg.ReadMessage<NS.ReconnectMessage>();

		// Unknown netIds are ignored.
		GameObject netObj = U.ClientScene.FindLocalObject (reconnectMessage.netId);
		if (netObj != null) {
			// A controller id of -1 means a non-player object, which is respawned with authority
			// given to the sender. Any other id respawns it as that connection's player and then
			// resends peer info.
			if(reconnectMessage.playerControllerId != -1) {
				NetworkServer.Spawn(netObj);
				NetworkServer.AddPlayerForConnection(msg.conn, netObj, reconnectMessage.playerControllerId);
				_netConnectionManager.SendPeerInfo();
			} else {
				NetworkServer.SpawnWithClientAuthority(netObj, msg.conn);
			}
		}
	}

	void _HandleTransfromMessage(U.NetworkMessage msg) {
		NetworkTransformSyncer.HandleTransform(msg);
	}

	void _HandleScaleMessage(U.NetworkMessage msg) {
		NetworkScaleSyncer.HandleScale(msg);
	}

	//Getters/Setters -------------------
	bool _GetConnectionAvailable() {
		// Without a matchmaker no connection is reported available.
		if(_matchMaker != null) {
			return _matchMaker.connectionAvailable;
		}
		return false;
	}

	bool _GetOpenToNewPlayers() {
		if(_matchMaker != null) {
			return _matchMaker.openToNewPlayers;
		}
		return false;
	}

	void _SetOpenToNewPlayers(bool value) {
		if(_matchMaker != null) {
			_matchMaker.openToNewPlayers = value;
		}
	}

	/// <summary>
	/// Returns 0 when there is no matchmaker.
	/// </summary>
	int _GetEloScore() {
		if(_matchMaker != null) {
			return _matchMaker.eloScore;
		}
		return 0;
	}
}
