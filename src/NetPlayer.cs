/*
 * Keeps a static registry of networked player objects and routes each player's shared settings
 * through the server. Start adds each instance to players and raises create. Cleanup, run from
 * OnDestroy or on quit, removes it and raises destroy. Each property setter either sends a
 * Command, when this object has authority and NetManager reports connected, or writes the field
 * directly when running as the server. SyncVar hooks then store the new value on clients and raise
 * the matching per-field event. A static netId-to-id cache lets id lookups work for players
 * missing from the list.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Status is carried as an int SyncVar and read back through ReadyStatus, so None, Waiting and
/// Ready map to 0, 1 and 2.
/// </summary>
public class NetPlayer : NetworkBehaviour, ICleanup {
	public enum ReadyStatus {
		None,
		Waiting,
		Ready
	}

	public static event Action<NetPlayer> create;
	public static event Action<NetPlayer> destroy;
	public event Action statusChange;
	public event Action usernameChange;
	public event Action levelChanged;
	public event Action wizardIdChange;
	public event Action brickPackIdChange;
	public event Action<NetPlayer, GameObject, string> objectSpawn;
	public event Action<NetPlayer, string, Vector3> towerPieceSpawn;
	public event Action steamIdChanged;
	/// <summary>
	/// Every started instance on this peer, local or remote, in creation order; all static lookups
	/// scan it and return the first match.
	/// </summary>
	public static List<NetPlayer> players = new List<NetPlayer>();

	#region Synchronized Variables

	private string _id;
	public int numActionsLastGame = 0;

	public string id {
		get {
			return _id;
		}
		set {
			_SetId(value);
		}
	}

	public bool ready {
		get {
			return status == ReadyStatus.Ready;
		}
		set {
			_SetReady(value);
		}
	}

	private IUser _user;

	/// <summary>
	/// With a hook set, the hook method has to store the incoming value itself, which every _Handle
	/// method below does before raising its event.
	/// </summary>
	[SyncVar(hook="_HandleStatusChanged")]
	private int _status;

	public ReadyStatus status {
		get {
			return (ReadyStatus)_status;
		}
		set {
			_SetStatus(value);
		}
	}

	public IUser user {
		get {
			return _user;
		}
		set {
			_SetUser(value);
		}
	}

	[SyncVar(hook="_HandleUsernameChanged")]
	private string _username = string.Empty;

	public string username {
		get {
			return _username;
		}
	}

	[SyncVar(hook="_HandleBrickPackIdChanged")]
	private string _brickPackId;

	/// <summary>
	/// Starts at -1 until an owner or the server assigns a value.
	/// </summary>
	[SyncVar(hook="_HandleWizardIdChanged")]
	private int _wizardId = -1;

	[SyncVar(hook="_HandleLevelChanged")]
	private int _level;

	[SyncVar(hook="_HandleSteamIdChanged")]
	private ulong _steamId;

	public int wizardId {
		get {
			return _wizardId;
		}
		set {
			_SetWizardId(value);
		}
	}

	public string brickPackId {
		get {
			return _brickPackId;
		}
		set {
			_SetBrickPackId(value);
		}
	}

	public bool destroying { get; private set; }

	[SyncVar]
	private int _eloScore;

	public int eloScore {
		get {
			return _eloScore;
		}
		set {
			_SetEloScore(value);
		}
	}

	public int level {
		get {
			return _level;
		}
		set {
			_SetLevel(value);
		}
	}

	public ulong steamId {
		get {
			return _steamId;
		}
		set {
			_SetSteamId(value);
		}
	}

	#endregion Synchronized Variables

	/// <summary>
	/// Apparently there can be a bug in Unity where players can be
	/// spawned on all clients for clients who are not the owner.
	/// This is a backup Dictionary that can be used to find userIds,
	/// since Unity seems to not do this with PlayerControllers.
	/// </summary>
	private static Dictionary<uint, string> _netIdPlayerIds = new Dictionary<uint, string>();

	private void Start() {
		// Player objects survive scene loads, so they leave the list only through Cleanup.
		DontDestroyOnLoad(gameObject);
		this.destroying = false;
		if(NetPlayer.players == null) {
			NetPlayer.players = new List<NetPlayer>();
		}
		NetPlayer.players.Add(this);
		_OnCreate(this);
	}

	/// <summary>
	/// Used to clean up object references.
	/// </summary>
	public void Cleanup() {
		if(this._user != null) {
			this._user.change -= _HandleUserChanged;
		}
		this.destroying = true;
		_OnDestroy(this);
		if(NetPlayer.players != null && NetPlayer.players.Contains(this)) {
			NetPlayer.players.Remove(this);
		}
	}

	/// <summary>
	/// Get the local NetPlayer for the given id.
	/// If this returns a value, it means that this NetPlayer
	/// instance has authority to change synchronized variables,
	/// and is the player instance for the local client.
	/// </summary>
	/// <returns>The local player by id.</returns>
	/// <param name="id">Identifier.</param>
	public static NetPlayer GetLocalPlayerById(string id) {
		// Only objects this client owns can match, so a remote copy with the same id is skipped.
		if(NetPlayer.players != null) {
			foreach(NetPlayer player in NetPlayer.players) {
				if(player.isLocalPlayer && player.id == id) {
					return player;
				}
			}
		}
		Debug.LogWarning("No local player present for id " + id);
		return null;
	}

	/// <summary>
	/// Get the NetPlayer for the given id.
	/// Keep in mind that if this player is not on the local client,
	/// changing syncVars will not sync back to the server.
	/// </summary>
	/// <returns>The player by identifier.</returns>
	/// <param name="id">Identifier.</param>
	public static NetPlayer GetPlayerById(string id) {
		if(NetPlayer.players != null) {
			foreach(NetPlayer player in NetPlayer.players) {
				if(player.id == id) {
					return player;
				}
			}
		}
		// Logs and returns null when the id is absent, so callers must check the result.
		Debug.LogWarning("No player present for id " + id);
		return null;
	}

	/// <summary>
	/// Gets the local player by player controller identifier.
	/// If this returns a value, it means that this NetPlayer
	/// instance has authority to change synchronized variables,
	/// and is the player instance for the local client.
	/// </summary>
	/// <returns>The local player by player controller identifier.</returns>
	/// <param name="playerControllerId">Player controller identifier.</param>
	public static NetPlayer GetLocalPlayerByPlayerControllerId(short playerControllerId) {
		if(NetPlayer.players != null) {
			foreach(NetPlayer player in NetPlayer.players) {
				if(player.isLocalPlayer && player.playerControllerId == playerControllerId) {
					return player;
				}
			}
		}
		Debug.LogWarning("No local player present for playerControllerId " + playerControllerId);
		return null;
	}

	/// <summary>
	/// Get a NetPlayer by netId.
	/// Keep in mind that if this player is not on the local client,
	/// changing syncVars will not sync back to the server.
	/// </summary>
	/// <returns>The player by net identifier.</returns>
	/// <param name="netId">Net identifier.</param>
	public static NetPlayer GetPlayerByNetId(uint netId) {
		if(NetPlayer.players != null) {
			foreach(NetPlayer player in NetPlayer.players) {
				// Compares the raw netId value; the first player in list order with that value
				// wins.
				if(player.netId.Value == netId) {
					return player;
				}
			}
		}
		Debug.LogWarning("No player present for netId " + netId);
		return null;
	}

	/// <summary>
	/// Gets the player identifier by net identifier.
	/// </summary>
	/// <returns>The player identifier by net identifier.</returns>
	/// <param name="netId">Net identifier.</param>
	public static string GetPlayerIdByNetId(uint netId) {
		// Searches live objects first and falls back to the cache filled by the id setter, so an
		// id stays readable for a netId whose player is not in the list.
		NetPlayer player = GetPlayerByNetId(netId);
		if(player != null) {
			return player.id;
		} else if(NetPlayer._netIdPlayerIds.ContainsKey(netId)) {
			return NetPlayer._netIdPlayerIds[netId];
		}
		Debug.LogWarning("No cached player id present for netId " + netId);
		return null;
	}

	/// <summary>
	/// Gets the net identifier by player identifier.
	/// Keep in mind that since this uses GetPlayerById,
	/// the NetPlayer may not have authority to change syncVars.
	/// </summary>
	/// <returns>The net identifier by player identifier.</returns>
	/// <param name="playerId">Player identifier.</param>
	public static uint GetNetIdByPlayerId(string playerId) {
		NetPlayer player = GetPlayerById(playerId);
		if(player != null) {
			return player.netId.Value;
		}
		// Returns 0 when the player is neither live nor cached, so 0 means "not found" to callers.
		return GetCachedNetIdByPlayerId(playerId);
	}

	/// <summary>
	/// Gets the cached net identifier by player identifier.
	/// </summary>
	/// <returns>The cached net identifier by player identifier.</returns>
	/// <param name="playerId">Player identifier.</param>
	public static uint GetCachedNetIdByPlayerId(string playerId) {
		// ContainsValue and the key scan are both linear; if two netIds cache the same id, the
		// first key enumerated is returned.
		if(NetPlayer._netIdPlayerIds.ContainsValue(playerId)) {
			foreach(uint netId in NetPlayer._netIdPlayerIds.Keys) {
				if(NetPlayer._netIdPlayerIds[netId] == playerId) {
					return netId;
				}
			}
		}
		Debug.LogWarning("No cached netId present for player id " + playerId);
		return 0;
	}

	/// <summary>
	/// Gets all local players.
	/// </summary>
	/// <returns>The local players.</returns>
	public static NetPlayer[] GetLocalPlayers() {
		List<NetPlayer> localPlayers = new List<NetPlayer>();
		if(NetPlayer.players != null) {
			foreach(NetPlayer player in NetPlayer.players) {
				if(player.isLocalPlayer) {
					localPlayers.Add(player);
				}
			}
		}
		return localPlayers.ToArray();
	}

	/// <summary>
	/// Gets player objects for given connection.
	/// Keep in mind that the NetPlayer objects may not
	/// be local to the calling client.
	/// Also, do not run this on a client.
	/// </summary>
	/// <returns>The players for connection.</returns>
	/// <param name="conn">Conn.</param>
	public static NetPlayer[] GetPlayersForConnection(NetworkConnection conn) {
		List<NetPlayer> connPlayers = new List<NetPlayer>();
		// On a client NetworkServer.active is false, so the result is always an empty array there.
		if(NetPlayer.players != null && NetworkServer.active) {
			foreach(NetPlayer player in NetPlayer.players) {
				if(player.connectionToClient == conn) {
					connPlayers.Add(player);
				}
			}
		}
		return connPlayers.ToArray();
	}

	/// <summary>
	/// Destroys NetPlayer objects and PlayerControllers for the given connection.
	/// Do not run this on a client.
	/// </summary>
	/// <param name="conn">Conn.</param>
	public static void DestroyPlayersForConnection(NetworkConnection conn) {
		if(NetPlayer.players != null && NetworkServer.active) {
			// Targets are gathered before any are destroyed, so the destruction path, which leads
			// to Cleanup removing entries from players, is not iterating the list being changed.
			List<NetPlayer> playersToDestroy = new List<NetPlayer>();
			foreach(NetPlayer player in NetPlayer.players) {
				if(player.connectionToClient == conn) {
					playersToDestroy.Add(player);
				}
			}
			foreach(NetPlayer playerToDestroy in playersToDestroy) {
				NetworkServer.Destroy(playerToDestroy.gameObject);
			}
			// Also destroys each valid controller's networked object and clears the controller's
			// gameObject reference, so the connection is left with no live player objects.
			foreach(PlayerController pc in conn.playerControllers) {
				if(pc != null && pc.IsValid) {
					if(pc.unetView != null && pc.unetView.gameObject != null) {
						NetworkServer.Destroy(pc.unetView.gameObject);
					}
					pc.gameObject = null;
				}
			}
		}
	}

	public void SpawnResource(string resourceName, Vector3 position, int layer, int colliderLayer, Vector3 scale) {
		// Does nothing unless this is the local player and NetManager reports connected, so calls
		// made on remote copies or while offline are dropped without a log.
		if(this.isLocalPlayer && MonoBehaviourSingleton<NetManager>.instance.connected) {
			Cmd_SpawnResource(resourceName, netId.Value, position, layer, colliderLayer, scale);
		}
	}

	/// <summary>
	/// Called when a GameObject is spawned that falls under this
	/// NetPlayer's control, i.e. spawned by this player or by a
	/// resource spawned by this player.
	/// </summary>
	/// <param name="go">Go.</param>
	public void ObjectSpawned(GameObject go, string resourceName = null) {
		// Public hook for code that spawns objects on this player's behalf; resourceName may be
		// null, and listeners get it as passed.
		_OnObjectSpawn(go, resourceName);
	}

	private static void _OnCreate(NetPlayer player) {
		if(NetPlayer.create != null) {
			NetPlayer.create(player);
		}
	}

	private static void _OnDestroy(NetPlayer player) {
		if(NetPlayer.destroy != null) {
			NetPlayer.destroy(player);
		}
	}

	[Command]
	private void Cmd_SpawnResource(string resourceName, uint playerNetId, Vector3 position, int layer, int colliderLayer, Vector3 scale) {
		// When SendCommand returns true the body stops here; every Command in this class starts
		// with the same check.
		if (SendCommand(nameof(Cmd_SpawnResource), resourceName, playerNetId, position, layer, colliderLayer, scale)) return;
		// Authority is given to the owning client's connection, so without one the object would
		// have no owner and the spawn is abandoned.
		if(connectionToClient == null) {
			Debug.LogWarning("Attempted to spawn " + resourceName + " for player " + id + " (netId " + playerNetId + "), but there is no connectionToClient to assign authority to.");
			return;
		}
		Dictionary<string, BrickSpawnStruct> brickPrefabs = BrickHelper.GetBrickPrefabs();
		GameObject go = null;
		// Brick prefabs from BrickHelper take priority; any other name goes to ResourceManager, so
		// a name in both resolves to the brick prefab.
		if(brickPrefabs.ContainsKey(resourceName)) {
			go = GameObject.Instantiate<GameObject>(brickPrefabs[resourceName].prefab, position, default(Quaternion));
		} else {
			go = Singleton<ResourceManager>.instance.InstantiateByName(resourceName, position, null);
		}
		// Scale is set before the spawn call so it is in place when the object is spawned.
		go.transform.localScale = scale;
		NetworkObject netObj = go.GetComponent<NetworkObject>();
		if(netObj != null) {
			// The originating id comes from this object's netId; the playerNetId argument is used
			// only in the warning above.
			netObj.originatingPlayerNetId = netId.Value;
			netObj.resourceName = resourceName;
			//Don't override layers set by the prefab if we aren't sending a valid one.
			if(layer != -1) {
				netObj.layer = layer;
			}
			if(colliderLayer != -1) {
				netObj.colliderLayer = colliderLayer;
			}
		}
		NetworkIdentity net = go.GetComponent<NetworkIdentity>();
		if(net != null) {
			// When the object has a NetworkIdentity, its assetId is passed explicitly to the spawn
			// call.
			NetworkServer.SpawnWithClientAuthority(go, net.assetId, connectionToClient);
		} else {
			NetworkServer.SpawnWithClientAuthority(go, connectionToClient);
		}
	}

	private void _OnObjectSpawn(GameObject go, string resourceName = null) {
		if(this.objectSpawn != null) {
			this.objectSpawn(this, go, resourceName);
		}
	}

	[Command]
	private void Cmd_SpawnTowerPiece (string resourceName, Vector3 position) {
		if (SendCommand(nameof(Cmd_SpawnTowerPiece), resourceName, position)) return;
		_OnTowerPieceSpawn(resourceName, position);
	}

	private void _OnTowerPieceSpawn(string resourceName, Vector3 position) {
		if(this.towerPieceSpawn != null) {
			this.towerPieceSpawn(this, resourceName, position);
		}
	}

	private void _OnStatusChange() {
		if(this.statusChange != null) {
			this.statusChange();
		}
	}

	private void _OnUsernameChange() {
		if(this.usernameChange != null) {
			this.usernameChange();
		}
	}

	private void _OnLevelChange() {
		if(this.levelChanged != null) {
			this.levelChanged();
		}
	}

	private void _OnSteamIdChange() {
		if(this.steamIdChanged != null) {
			this.steamIdChanged();
		}
	}

	private void _OnWizardIdChange() {
		if(this.wizardIdChange != null) {
			this.wizardIdChange();
		}
	}

	private void _OnBrickPackIdChange() {
		if(this.brickPackIdChange != null) {
			this.brickPackIdChange();
		}
	}

	private void OnDestroy() {
		Cleanup();
	}

	private void OnApplicationQuit() {
		Cleanup();
	}

	private void _HandleStatusChanged(int value) {
		this._status = value;
		_OnStatusChange();
	}

	private void _HandleUsernameChanged(string value) {
		this._username = value;
		_OnUsernameChange();
	}

	private void _HandleLevelChanged(int value) {
		this._level = value;
		_OnLevelChange();
	}

	private void _HandleSteamIdChanged(ulong value) {
		this._steamId = value;
		_OnSteamIdChange();
	}

	private void _HandleUserChanged(IUser user) {
		// Ignores the user argument and resends the stored user's current username, so a name
		// change reaches the server only while this object has authority and is connected.
		if(this.hasAuthority && MonoBehaviourSingleton<NetManager>.instance.connected) {
			Cmd_SetUserName(this._user.username);
		}
	}

	private void _HandleWizardIdChanged(int value) {
		this._wizardId = value;
		_OnWizardIdChange();
	}

	private void _HandleBrickPackIdChanged(string value) {
		this._brickPackId = value;
		_OnBrickPackIdChange();
	}

	private void _SetId(string value) {
		this._id = value;
		// Dictionary.Add throws on a duplicate key, so any earlier entry for this netId is removed
		// first; the cache keys on whatever netId this object has when the id is assigned.
		if(_netIdPlayerIds.ContainsKey(this.netId.Value)) {
			_netIdPlayerIds.Remove(this.netId.Value);
		}
		_netIdPlayerIds.Add(this.netId.Value, this._id);
	}

	private void _SetReady(bool value) {
		// From the owner the value goes to the server as a Command; on the server it is written
		// directly and statusChange raised here; on any other peer the call is ignored.
		if(this.hasAuthority && MonoBehaviourSingleton<NetManager>.instance.connected) {
			Cmd_SetReady(value);
		} else if(NetworkServer.active) {
			// true maps to 2 (Ready) and false to 1 (Waiting), so this setter never produces None.
			_status = (value ? 2 : 1);
			_OnStatusChange();
		}
	}

	[Command]
	private void Cmd_SetReady(bool value) {
		if (SendCommand(nameof(Cmd_SetReady), value)) return;
		// Writing the SyncVar on the server is what replicates it; clients then see the change
		// through _HandleStatusChanged.
		_status = (value ? 2 : 1);
	}

	private void _SetStatus(ReadyStatus value) {
		if(this.hasAuthority && MonoBehaviourSingleton<NetManager>.instance.connected) {
			Cmd_SetStatus((int)value);
		} else if(NetworkServer.active) {
			// The enum is cast to int unchecked, so any int the caller casts to ReadyStatus is
			// stored as given.
			_status = (int)value;
			_OnStatusChange();
		}
	}

	[Command]
	private void Cmd_SetStatus(int value) {
		if (SendCommand(nameof(Cmd_SetStatus), value)) return;
		_status = value;
	}

	private void _SetUser(IUser user) {
		// Only the owning client can set the user; elsewhere the call returns without changing
		// anything.
		if(this.hasAuthority == false) {
			return;
		}
		if(_user != null) {
			// The previous user is unsubscribed before replacement so its change event no longer
			// calls into this player.
			_user.change -= _HandleUserChanged;
		}
		_user = user;
		// ELO score, Steam id and level are pushed through their own setters, which send Commands
		// from here because authority was checked above; they run even when the new user is null.
		eloScore = Mathf.RoundToInt(Singleton<LeaderboardManager>.instance.GetLeaderboard(Singleton<LeaderboardId>.instance.ELO_SCORE).score);
		// The Steam id is set only for a PCSteamUser; for other user types it keeps its earlier
		// value.
		if(this._user is PCSteamUser) {
			ulong steamId = ((PCSteamUser)this._user).steamId.m_SteamID;
			this.steamId = steamId;
		}
		// Level is computed from the experience value in the saved PlayerStats model loaded under
		// the "PS" key.
		this.level = Singleton<PlayerLevelManager>.instance.GetLevel(Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").experience);
		// The username is sent once now, and _HandleUserChanged resends it after later changes to
		// this user.
		if(_user != null) {
			_user.change += _HandleUserChanged;
			if(MonoBehaviourSingleton<NetManager>.instance.connected) {
				Cmd_SetUserName(_user.username);
			}
		}
	}

	[Command]
	private void Cmd_SetUserName(string value) {
		if (SendCommand(nameof(Cmd_SetUserName), value)) return;
		_username = value;
	}

	private void _SetWizardId(int value) {
		if(this.hasAuthority && MonoBehaviourSingleton<NetManager>.instance.connected) {
			Cmd_SetWizardId(value);
		} else if(NetworkServer.active) {
			// On the server the value is stored and wizardIdChange raised directly.
			_wizardId = value;
			_OnWizardIdChange();
		}
	}

	[Command]
	private void Cmd_SetWizardId(int value) {
		if (SendCommand(nameof(Cmd_SetWizardId), value)) return;
		_wizardId = value;
	}

	private void _SetBrickPackId(string value) {
		if(this.hasAuthority && MonoBehaviourSingleton<NetManager>.instance.connected) {
			Cmd_SetBrickPackId(value);
		} else if(NetworkServer.active) {
			// On the server the value is stored and brickPackIdChange raised directly.
			_brickPackId = value;
			_OnBrickPackIdChange();
		}
	}

	[Command]
	private void Cmd_SetBrickPackId(string value) {
		if (SendCommand(nameof(Cmd_SetBrickPackId), value)) return;
		_brickPackId = value;
	}

	private void _SetEloScore(int value) {
		if(this.hasAuthority && MonoBehaviourSingleton<NetManager>.instance.connected) {
			// _eloScore is a SyncVar without a hook, so no event is raised for it on any peer.
			Cmd_SetEloScore(value);
		} else if(NetworkServer.active) {
			_eloScore = value;
		}
	}

	[Command]
	private void Cmd_SetEloScore(int value) {
		if (SendCommand(nameof(Cmd_SetEloScore), value)) return;
		_eloScore = value;
	}

	private void _SetLevel(int value) {
		if(this.hasAuthority && MonoBehaviourSingleton<NetManager>.instance.connected) {
			Cmd_SetLevel(value);
		} else if(NetworkServer.active) {
			_level = value;
		}
	}

	[Command]
	private void Cmd_SetLevel(int value) {
		if (SendCommand(nameof(Cmd_SetLevel), value)) return;
		_level = value;
	}

	private void _SetSteamId(ulong value) {
		if(this.hasAuthority && MonoBehaviourSingleton<NetManager>.instance.connected) {
			Cmd_SetSteamId(value);
		} else if(NetworkServer.active) {
			_steamId = value;
		}
	}

	[Command]
	private void Cmd_SetSteamId(ulong value) {
		if (SendCommand(nameof(Cmd_SetSteamId), value)) return;
		_steamId = value;
	}
}
