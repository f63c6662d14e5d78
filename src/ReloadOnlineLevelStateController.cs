/*
 * Holds the players in a reload step of an online match until every player reports ready, then
 * moves all peers to the next state together. Enable subscribes to the state-message channel, to
 * player status and destroy events, and to a per-frame update from a helper GameObject. It then
 * marks local players ready. Each status event and a two-second retry re-run the all-ready check.
 * When that check passes on the server, it broadcasts "GAME"; every peer that receives the message
 * switches to it. A connection error tears the session down, shows a popup, and returns to online
 * player select once the popup is closed.
 */
using UnityEngine;
using UnityEngine.Networking;
using NetworkSystem = UnityEngine.Networking.NetworkSystem;

public class ReloadOnlineLevelStateController : AbstractStateController {
	
	/// <summary>
	/// Seconds between forced re-checks of player readiness; these run even when no status event
	/// arrives.
	/// </summary>
	private const float _PLAYER_STATUS_CHECK_RETRY_TIME = 2f;

	private GameSetupData _gameSetup;
	private GameObject _updateHelper;
	private UpdateHandler _updateHandler;
	/// <summary>
	/// Time.time of the last readiness check, read by _HandleUpdate to schedule the next retry.
	/// </summary>
	private float _lastStatusChangedCheck;

	/// <summary>
	/// Non-null while the error popup is open; _HandleNetworkError uses it to ignore repeated
	/// errors.
	/// </summary>
	private MessagePopup _networkErrorPopup;

	public override void Enable(string prevStateName, object data = null) {
		base.Enable(prevStateName, data);
		_gameSetup = data as GameSetupData;
		// When the connection is already gone, no listeners or update helper are created, so
		// Disable later finds _updateHandler null and skips destroying it.
		if (!MonoBehaviourSingleton<NetManager>.instance.connected) {
			_HandleNetworkError();
			return;
		}
		MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper.serverReceiveMessage +=
			_HandleServerReceivedStateMessage;
		MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper.receiveMessage +=
			_HandleReceivedStateMessage;

		// A plain GameObject carrying UpdateHandler gives this controller a per-frame callback;
		// Disable destroys it.
		_updateHelper = new GameObject();
		_updateHelper.name = "UpdateHelper";
		_updateHandler = _updateHelper.AddComponent<UpdateHandler>();
		_updateHandler.update += _HandleUpdate;

		NetPlayer.destroy += _HandlePlayerDestroyed;

		foreach (var player in NetPlayer.players) {
			player.statusChange += _HandleStatusChange;
		}
		// Runs the check once right away, before local players are flagged ready; the retry in
		// _HandleUpdate repeats it within two seconds in any case.
		_HandleStatusChange();

		foreach (var player in NetPlayer.GetLocalPlayers()) {
			player.ready = true;
		}

		// Error and disconnect listeners are attached only for online multiplayer games, and
		// Disable detaches them under the same condition.
		if (_gameSetup.gameType.type == "MULTIPLAYER_ONLINE") {
			MonoBehaviourSingleton<NetManager>.instance.error += _HandleNetworkError;
			MonoBehaviourSingleton<NetManager>.instance.disconnect += _HandleNetworkError;
		}
	}

	public override void Disable(string nextStateName) {
		_CleanupNetworkRelatedListeners();

		// Listeners are removed here whether or not they were added, and the NetManager checks let
		// this run during shutdown.
		if (MonoBehaviourSingleton<NetManager>.exists && _gameSetup.gameType.type == "MULTIPLAYER_ONLINE") {
			MonoBehaviourSingleton<NetManager>.instance.error -= _HandleNetworkError;
			MonoBehaviourSingleton<NetManager>.instance.disconnect -= _HandleNetworkError;
		}
		
		if (_updateHandler != null) {
			_updateHandler.update -= _HandleUpdate;
			Object.Destroy(_updateHelper);
			_updateHelper = null;
		}

		// Resets local readiness so the next state starts from no status.
		foreach (var player in NetPlayer.GetLocalPlayers()) {
			player.status = NetPlayer.ReadyStatus.None;
		}
	}

	private void _CleanupNetworkRelatedListeners() {
		if (MonoBehaviourSingleton<NetManager>.exists 
			&& MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper != null 
		) {
			MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper.serverReceiveMessage -=
				_HandleServerReceivedStateMessage;
			MonoBehaviourSingleton<NetManager>.instance.stateMessageHelper.receiveMessage -=
				_HandleReceivedStateMessage;
		}

		NetPlayer.destroy -= _HandlePlayerDestroyed;

		foreach (var player in NetPlayer.players) {
			player.statusChange -= _HandleStatusChange;
		}
	}

	private void _CleanupNetworkErrorPopup() {
		if (_networkErrorPopup != null) {
			_networkErrorPopup.close -= _HandleNetworkErrorPopupClose;
			_networkErrorPopup.Cleanup();
			_networkErrorPopup = null;
		}
	}
	
	//================================================================================
	// Handlers
	//--------------------------------------------------------------------------------

	private void _HandleUpdate() {
		// Example: with the last check at 10.0, the check re-runs on the first frame after 12.0.
		if (Time.time > _lastStatusChangedCheck + _PLAYER_STATUS_CHECK_RETRY_TIME) {
			_HandleStatusChange();
		}
	}

	/// <summary>
	/// Players that are being destroyed are skipped, so a player leaving mid-wait does not block
	/// the rest. An empty player list counts as all ready.
	/// </summary>
	private void _HandleStatusChange() {
		var allReady = true;
		foreach (var player in NetPlayer.players) {
			if (!player.destroying && player.status != NetPlayer.ReadyStatus.Ready) {
				allReady = false;
			}
		}

		// Only the server sends the state change; clients reach the next state through
		// _HandleReceivedStateMessage.
		if (allReady && NetworkServer.active) {
			MonoBehaviourSingleton<NetManager>.instance
				.stateMessageHelper
				.Send(new NetworkSystem.StringMessage("GAME"));
		}
		_lastStatusChangedCheck = Time.time;
	}

	/// <summary>
	/// Unhooks the departing player and re-checks, because its absence may be what lets the others
	/// proceed.
	/// </summary>
	private void _HandlePlayerDestroyed(NetPlayer player) {
		player.statusChange -= _HandleStatusChange;
		_HandleStatusChange();
	}

	/// <summary>
	/// On the server, an incoming state message is passed to Authorize on the helper.
	/// </summary>
	private void _HandleServerReceivedStateMessage(MessageBase obj) {
		MonoBehaviourSingleton<NetManager>.instance
			.stateMessageHelper.Authorize();
	}

	/// <summary>
	/// Assumes every state message is a StringMessage whose value names the target state, for
	/// example "GAME".
	/// </summary>
	private void _HandleReceivedStateMessage(MessageBase msg) {
		var netMsg = (NetworkSystem.StringMessage)msg;

		string nextState = netMsg.value;
		Singleton<StateManager>.instance.ChangeState(nextState, _gameSetup);
	}

	private void _HandleNetworkError() {
		if (_networkErrorPopup != null) {
			return;
		}

		// The session is torn down before the popup opens, so no late state message or status
		// event can move the state machine while the popup is shown.
		_CleanupNetworkRelatedListeners();
		MonoBehaviourSingleton<NetManager>.instance.CleanupObjects();
		MonoBehaviourSingleton<NetManager>.instance.Disconnect();

		_networkErrorPopup = new MessagePopup(LanguageManager.Gets("POPUP_NETWORK_ERROR_TITLE"),
			LanguageManager.Gets("POPUP_NETWORK_ERROR_MESSAGE"), false, true);
		_networkErrorPopup.close += _HandleNetworkErrorPopupClose;
		_networkErrorPopup.Open();
	}

	/// <summary>
	/// Closing the popup is the only way out of the error path. It stops the music and returns to
	/// online player select with the same setup data.
	/// </summary>
	private void _HandleNetworkErrorPopupClose(BasePopup popup) {
		_CleanupNetworkErrorPopup();
		
		MonoBehaviourSingleton<AudioManager>.instance.StopMusic(null);

		Singleton<StateManager>.instance.ChangeState("ONLINE_PLAYER_SELECT",
			_gameSetup);
	}
}
