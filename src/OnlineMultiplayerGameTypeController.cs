/*
 * Runs one online multiplayer match by keeping a game controller per networked player: local
 * controllers are driven by this device's inputs, and remote ones follow messages from the
 * network. Construction hooks up the network manager events and message helpers. The server waits
 * until every remote player reports Waiting, then runs _Init and sends the game mode setup to each
 * connection, while clients run _Init when that setup arrives. Local players turn ready once
 * StartGame, setup and all controllers are ready, and the server then broadcasts one ready message
 * that starts play on every peer. State changes, game ends, wins and sounds go through the network
 * and are applied on receipt, and the server gathers each player's state at a timestamp so the
 * game mode can judge them in time order. A disconnect either shows a network error and exits, or
 * on a client in mid-game starts host migration and resumes after a countdown; the end of a match
 * updates Elo, experience and the end popups.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.NetworkSystem;
using System;
using System.Collections.Generic;

public class OnlineMultiplayerGameTypeController : AbstractMultiplayerGameTypeController
{
	/// <summary>
	/// Controller ids that start with this prefix get a RemoteGameController in
	/// _CreateGameController; every other id gets a local controller.
	/// </summary>
	private const string _REMOTE_PLAYER_PREFIX = "RemotePlayer";

	private const float _FINISHED_TIME = 3.5f;

	private const float _PLAYER_STATUS_CHECK_RETRY_TIME = 2f;

	private const float _PLAYER_STATUS_CHECK_TIMEOUT_TIME = 10f;

	private const float _HOST_MIGRATION_TIMEOUT_TIME = 10f;

	/// <summary>
	/// Wizard ids in NetPlayer.players order, so index i in _Init pairs with NetPlayer.players[i];
	/// _brickPackIds follows the same order.
	/// </summary>
	private int[] _wizardIds;

	private string[] _brickPackIds;

	/// <summary>
	/// Player-to-controller map, with _gameControllerNetPlayers as its reverse. A destroyed player
	/// is removed from both maps but its controller stays in _gameControllers, so the gap between
	/// the two sets is how controllers without a player are found.
	/// </summary>
	private Dictionary<NetPlayer, AbstractGameController> _netPlayerGameControllers;

	private Dictionary<AbstractGameController, NetPlayer> _gameControllerNetPlayers;

	/// <summary>
	/// Used on the server only: for each requested timestamp, the state string each controller
	/// reported. An entry is added when a request goes out and removed once every player has
	/// answered, or when a player leaves at that time.
	/// </summary>
	private Dictionary<float, Dictionary<AbstractGameController, string>> _gameStatesAtTime = 		new Dictionary<float, Dictionary<AbstractGameController, string>>();

	/// <summary>
	/// One syncer per synced data model per player, filled by _SetupGameModelForNetPlayer,
	/// re-synced after a migration countdown and cleaned up in Cleanup.
	/// </summary>
	private List<AbstractNetworkGameDataModelSyncer> _dataModelSyncers = 		new List<AbstractNetworkGameDataModelSyncer>();

	private NetworkWriterMessageHelper _gameModeSetupMessageHelper;

	/// <summary>
	/// Time.time of the server's first status check, or -1 before that check. It goes back to -1
	/// when host migration begins, so the 10 second check timeout in Update starts again.
	/// </summary>
	private float _firstPlayerStatusChangedCheck = -1f;

	private NetworkMessageHelper<ReadyMessage> _readyMessageHelper;

	private ServerClientNetworkMessageHelper<PlayerStringFloatMessage, 		TimestampedPlayerStringFloatMessage> _gameStateMessageHelper;

	private NetworkMessageHelper<BaskStateDataMessage> _gameBaskStateMessageHelper;

	private NetworkMessageHelper<PlayerFloatMessage> _gameEndMessageHelper;

	private NetworkMessageHelper<GameWonMessage> _gameWonMessageHelper;

	private ServerClientNetworkMessageHelper<FloatMessage, PlayerStringFloatMessage> _gameStateAtTimeMessageHelper;

	private NetworkMessageHelper<AudioEffectMessage> _audioMessageHelper;

	private Timer _finishedTimer;

	/// <summary>
	/// Connections that already received the game mode setup, so the repeated status checks send it
	/// at most once per connection.
	/// </summary>
	private List<NetworkConnection> _setupConnections = new List<NetworkConnection>();

	private EffectRunner _effectRunner = new EffectRunner();

	/// <summary>
	/// Countdowns started after host migration, kept so their finish handlers can be removed on a
	/// later disconnect or in Cleanup.
	/// </summary>
	private List<CountDownEffect> _countDownEffects = new List<CountDownEffect>();

	private ConfirmPopup _confirmPopup;

	private MessagePopup _networkErrorPopup;

	private HostMigrationPopup _migrationPopup;

	private BasePopup _gameInfoPopup;

	private GameInfoButtonPopup _gameInfoButtonPopup;

	/// <summary>
	/// Guards _Init so it runs once, whether the server's status check or the received setup
	/// message triggers it.
	/// </summary>
	private bool _initialized;

	/// <summary>
	/// This flag, _allGameControllersReady and _startGameCalled are the three conditions
	/// _CheckReady needs before local players are marked ready; they may turn true in any order.
	/// </summary>
	private bool _setupCompleted;

	private bool _allGameControllersReady;

	private bool _startGameCalled;

	/// <summary>
	/// True from the ready message until _GamesFinished; a network error only counts as a lost
	/// match for Elo while this is set.
	/// </summary>
	private bool _gamePlaying;

	private float _lastPlayerStatusChangedCheck;

	/// <summary>
	/// Once the server has broadcast the ready message it stops polling player status in Update.
	/// </summary>
	private bool _readyMessageSent;

	/// <summary>
	/// _gameWon is set when a win message is applied, and _gameWonMessageSent when this peer has
	/// sent one, so neither a second send nor a second apply happens.
	/// </summary>
	private bool _gameWon;

	private bool _gameWonMessageSent;

	/// <summary>
	/// Set by every path that disconnects, so that Cleanup also asks the network manager to clean
	/// up its objects.
	/// </summary>
	private bool _removeNetworkObjectsOnCleanup;

	private GamePlayStats _gamePlayStats;

	private GameModeModel _gameModeModel;

	private LevelUpdatePopup _levelUpdatePopup;

	/// <summary>
	/// Each controller's Elo at match start, used as opponent ratings in _UpdateEloScore even after
	/// that player has left.
	/// </summary>
	private Dictionary<AbstractGameController, int> _gameControllerEloScores = 		new Dictionary<AbstractGameController, int>();

	/// <summary>
	/// Makes Elo count at most once per match, whether it comes from a win, a quit or a network
	/// error.
	/// </summary>
	private bool _eloScoreUpdated;

	/// <summary>
	/// realtimeSinceStartup when host migration began; float.MaxValue means no migration is being
	/// timed, so the timeout test in Update can never pass.
	/// </summary>
	private float _hostMigrationStartedAt = float.MaxValue;

	private GameSetupData.InviteMode _inviteMode;

	private List<NetPlayerAtStartup> _netplayersAtStartup;

	/// <summary>
	/// The last state request each local player sent to the server, resent after host migration so
	/// the new server can relay the current state.
	/// </summary>
	private Dictionary<NetPlayer, TimestampedPlayerStringFloatMessage> _lastSentLocalGameStateRequestMessage = 		new Dictionary<NetPlayer, TimestampedPlayerStringFloatMessage>();

	public OnlineMultiplayerGameTypeController(GameSetupData gameSetup, 		GameModeModel gameModeModel, 		AbstractGameMode gameMode, 		GamePlayStats gamePlayStats, 		GameSetupData.InviteMode inviteMode, 		AbstractGameTypeFlowController gameTypeFlow) : base(gameSetup, gameMode, gameTypeFlow)
	{
		_gameModeModel = gameModeModel;
		_gamePlayStats = gamePlayStats;
		// Wizard and brick pack ids are rebuilt from NetPlayer.players and overwrite what the
		// setup held, which keeps them in the same order that _Init uses.
		List<int> wizardIds = new List<int>();
		List<string> brickPackIds = new List<string>();
		foreach (NetPlayer player in NetPlayer.players)
		{
			wizardIds.Add(player.wizardId);
			brickPackIds.Add(player.brickPackId);
		}
		_gameSetup.wizardIds = wizardIds.ToArray();
		_gameSetup.brickPacks = brickPackIds.ToArray();
		_wizardIds = gameSetup.wizardIds;
		_brickPackIds = gameSetup.brickPacks;
		_inviteMode = inviteMode;
		// A server with one player or fewer shows the network error inside _SetupNetworking and
		// returns false, so nothing else is set up.
		if (!_SetupNetworking())
		{
			return;
		}
		// The server runs its first status check right away; clients mark their local players
		// Waiting, the status that check waits for from every remote player.
		if (NetworkServer.active)
		{
			_HandlePlayerStatusChanged();
		}
		else
		{
			foreach (NetPlayer player2 in NetPlayer.GetLocalPlayers())
			{
				player2.status = NetPlayer.ReadyStatus.Waiting;
			}
		}
	}

	private void _Init()
	{
		if (_initialized)
		{
			return;
		}
		_initialized = true;
		// Game mode events go to this class's overrides, which send them over the network instead
		// of applying them directly.
		_gameMode.gameEnd += _HandleGameEnded;
		_gameMode.gameModeEnd += _HandleGameWon;
		_SetWorldObjectSpawner(new OnlineWorldObjectSpawner());
		// A snapshot of the players at the start, used by the info and end popups after some
		// players may have left.
		_netplayersAtStartup = new List<NetPlayerAtStartup>();
		foreach (NetPlayer player in NetPlayer.players)
		{
			_netplayersAtStartup.Add(new NetPlayerAtStartup(player));
		}
		_gameInfoButtonPopup = new GameInfoButtonPopup();
		_gameInfoButtonPopup.close += _HandleGameInfoButtonPopupClose;
		_gameInfoButtonPopup.Open();
		_netPlayerGameControllers = new Dictionary<NetPlayer, AbstractGameController>();
		_gameControllerNetPlayers = new Dictionary<AbstractGameController, NetPlayer>();
		_spellCaster = new OnlineSpellCaster();
		((OnlineSpellCaster)_spellCaster).SetNetPlayerGameControllers(_netPlayerGameControllers);
		int playerCount = NetPlayer.players.Count;
		int minEloScore = int.MaxValue;
		int maxEloScore = int.MinValue;
		// Local players take inputs in list order: the first local player gets _inputs[0], the
		// second _inputs[1], whatever their index in NetPlayer.players.
		int localInputIndex = 0;
		for (int i = 0; i < playerCount; i++)
		{
			AbstractGameController gameController;
			NetPlayer player2 = NetPlayer.players[i];
			if (player2.isLocalPlayer)
			{
				player2.numActionsLastGame = 0;
				gameController = _SetupGameController(i, playerCount, _inputs[localInputIndex], _wizardIds[i], _brickPackIds[i]);
				localInputIndex++;
				// Host status in the stats depends only on a local player sitting at index 0 of
				// NetPlayer.players.
				if (i == 0)
				{
					MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.isHost.value = true;
				}
				else
				{
					MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.isHost.value = false;
				}
			}
			else
			{
				// A remote player's controller is created with the player's id and bound to that
				// player; the cast relies on _CreateGameController having returned a
				// RemoteGameController for that id.
				gameController = _SetupGameController(i, playerCount, player2.id, _wizardIds[i], _brickPackIds[i]);
				((RemoteGameController)gameController).SetPlayer(player2);
			}
			_SetupGameModelForNetPlayer(gameController.gameModel, player2);
			gameController.statusChange += _HandleGameControllerStatusChanged;
			_netPlayerGameControllers.Add(player2, gameController);
			_gameControllerNetPlayers.Add(gameController, player2);
			_gameControllerEloScores[gameController] = player2.eloScore;
			// Tracks the Elo spread; for players at 1200, 1350 and 1100 the delta stored below is
			// 1350 − 1100 = 250.
			if (player2.eloScore < minEloScore)
			{
				minEloScore = player2.eloScore;
			}
			if (player2.eloScore > maxEloScore)
			{
				maxEloScore = player2.eloScore;
			}
		}
		_gameInfoPopup = _gameTypeFlow.CreateGameInfoPopup(_gameModeModel, _netplayersAtStartup);
		// The info popup is created closed and is only opened while a player-overview action is
		// held.
		_gameInfoPopup.Close();
		MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.eloScoreDelta.value = (maxEloScore - minEloScore);
		MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.sessionStarted.value = true;
		// Checks controller readiness once now, because the controllers may already be ready
		// before any statusChange event fires.
		_HandleGameControllerStatusChanged();
		_gameMode.Setup();
		MonoBehaviourSingleton<AudioManager>.instance.playSfx += _HandlePlaySfx;
		// _setupCompleted is set last, so _CheckReady can only mark local players ready after all
		// of the setup above has run.
		_setupCompleted = true;
		_CheckReady();
	}

	public override void Cleanup()
	{
		if (_effectRunner != null)
		{
			_effectRunner.Cleanup();
		}
		if (MonoBehaviourSingleton<NetManager>.exists)
		{
			// Both disconnect handlers are removed because host migration swaps
			// _HandleNetworkDisconnect for _HandleNetworkError until its countdown ends.
			MonoBehaviourSingleton<NetManager>.instance.disconnect -= _HandleNetworkDisconnect;
			MonoBehaviourSingleton<NetManager>.instance.disconnect -= _HandleNetworkError;
			MonoBehaviourSingleton<NetManager>.instance.error -= _HandleNetworkError;
			MonoBehaviourSingleton<NetManager>.instance.matchmakerError -= _HandleMatchMakerError;
			MonoBehaviourSingleton<NetManager>.instance.migrateAsHost -= _HandleMigratedAsHost;
			MonoBehaviourSingleton<NetManager>.instance.migrateAsClient -= _HandleMigratedAsClient;
		}
		if (_gameInfoPopup != null)
		{
			_gameInfoPopup.Cleanup();
		}
		if (_netplayersAtStartup != null)
		{
			foreach (NetPlayerAtStartup netPlayer in _netplayersAtStartup)
			{
				netPlayer.Cleanup();
			}
		}
		// Only set on the paths that disconnected, such as quitting, a network error or leaving
		// after a cup.
		if (_removeNetworkObjectsOnCleanup)
		{
			MonoBehaviourSingleton<NetManager>.instance.CleanupObjects();
		}
		NetPlayer.destroy -= _HandlePlayerDestroyed;
		foreach (NetPlayer player in NetPlayer.players)
		{
			// Only the server added these status handlers, but removing them on every peer is
			// harmless for handlers that were never added.
			player.statusChange -= _HandlePlayerStatusChanged;
		}
		if (_gameModeSetupMessageHelper != null)
		{
			_gameModeSetupMessageHelper.receiveMessage -= _HandleGameModeSetupMessageReceived;
			_gameModeSetupMessageHelper.Cleanup();
			_gameModeSetupMessageHelper = null;
		}
		if (_readyMessageHelper != null)
		{
			_readyMessageHelper.receiveMessage -= _HandleReadyMessageReceived;
			_readyMessageHelper.receiveMessage -= _HandleReadyMessageAfterMigrationReceived;
			_readyMessageHelper.Cleanup();
			_readyMessageHelper = null;
		}
		if (_gameStateMessageHelper != null)
		{
			_gameStateMessageHelper.clientReceiveMessage -= _HandleClientGameStateMessageReceived;
			_gameStateMessageHelper.serverReceiveMessage -= _HandleServerGameStateMessageReceived;
			_gameStateMessageHelper.Cleanup();
			_gameStateMessageHelper = null;
		}
		if (_gameBaskStateMessageHelper != null)
		{
			_gameBaskStateMessageHelper.receiveMessage -= _HandleBaskGameStateMessageReceived;
			_gameBaskStateMessageHelper.Cleanup();
			_gameBaskStateMessageHelper = null;
		}
		if (_gameEndMessageHelper != null)
		{
			_gameEndMessageHelper.receiveMessage -= _HandleGameEndMessageReceived;
			_gameEndMessageHelper.Cleanup();
			_gameEndMessageHelper = null;
		}
		if (_gameWonMessageHelper != null)
		{
			_gameWonMessageHelper.receiveMessage -= _HandleGameWonMessageReceived;
			_gameWonMessageHelper.Cleanup();
			_gameWonMessageHelper = null;
		}
		if (_gameStateAtTimeMessageHelper != null)
		{
			_gameStateAtTimeMessageHelper.clientReceiveMessage -= _HandleClientGameStateAtTimeMessageReceived;
			_gameStateAtTimeMessageHelper.serverReceiveMessage -= _HandleServerGameStateAtTimeMessageReceived;
			_gameStateAtTimeMessageHelper.Cleanup();
			_gameStateAtTimeMessageHelper = null;
		}
		if (_audioMessageHelper != null)
		{
			_audioMessageHelper.receiveMessage -= _HandleAudioMessageReceived;
			_audioMessageHelper.Cleanup();
			_audioMessageHelper = null;
		}
		foreach (AbstractNetworkGameDataModelSyncer syncer in _dataModelSyncers)
		{
			syncer.Cleanup();
		}
		_dataModelSyncers.Clear();
		if (_finishedTimer != null)
		{
			_finishedTimer.complete -= _HandleFinishedTimerCompleted;
			_finishedTimer = null;
		}
		_CleanupConfirmPopup();
		_CleanupNetworkErrorPopup();
		foreach (AbstractGameController gameController in _gameControllers.Values)
		{
			gameController.statusChange -= _HandleGameControllerStatusChanged;
		}
		if (_migrationPopup != null)
		{
			_migrationPopup.close -= _HandleMigrationPopupClosed;
			_migrationPopup.minTimeVisible -= _HandleMigrationPopupMinTimeVisible;
			_migrationPopup.Cleanup();
		}
		_CleanupGameInfoButtonPopup();
		_CleanupLevelUpdatePopup();
		if (MonoBehaviourSingleton<AudioManager>.exists)
		{
			MonoBehaviourSingleton<AudioManager>.instance.playSfx -= _HandlePlaySfx;
		}
		foreach (CountDownEffect countDownEffect in _countDownEffects)
		{
			if (countDownEffect != null)
			{
				countDownEffect.finish -= _HandleMigratedCountDownFinish;
			}
		}
		// Both modeSelect handlers are removed because _SetupGameTypeFlow adds only one of them,
		// depending on whether the flow is a cup.
		if (_gameTypeFlow != null && _gameTypeFlow is AbstractMultiplayerGameTypeFlowController)
		{
			(_gameTypeFlow as AbstractMultiplayerGameTypeFlowController).modeSelect -= _HandleCupModeSelect;
			(_gameTypeFlow as AbstractMultiplayerGameTypeFlowController).modeSelect -= _HandleModeSelect;
		}
		// The base cleanup runs last, after this class has removed its handlers from the
		// controllers and popups.
		base.Cleanup();
	}

	private void _CleanupNetworkErrorPopup()
	{
		if (_networkErrorPopup != null)
		{
			_networkErrorPopup.close -= _HandleMessageClose;
			_networkErrorPopup.Cleanup();
			_networkErrorPopup = null;
		}
	}

	private void _CleanupConfirmPopup()
	{
		if (_confirmPopup != null)
		{
			_confirmPopup.cancel -= _HandleQuitCanceled;
			_confirmPopup.confirm -= _HandleQuitConfirmed;
			_confirmPopup.Cleanup();
		}
	}

	private void _CleanupGameInfoButtonPopup()
	{
		if (_gameInfoButtonPopup != null)
		{
			_gameInfoButtonPopup.close -= _HandleGameInfoButtonPopupClose;
			_gameInfoButtonPopup.Cleanup();
			_gameInfoButtonPopup = null;
		}
	}

	private void _CleanupLevelUpdatePopup()
	{
		if (_levelUpdatePopup != null)
		{
			_levelUpdatePopup.close -= _HandleLevelUpdatePopupClosed;
			_levelUpdatePopup.close -= _HandleLevelUpdatePopupClosedOnQuit;
			_levelUpdatePopup.Cleanup();
			_levelUpdatePopup = null;
		}
	}

	protected override void _CleanupPauseMenu()
	{
		_CleanupConfirmPopup();
		base._CleanupPauseMenu();
	}

	public override void FixedUpdate()
	{
		if (_effectRunner != null)
		{
			_effectRunner.FixedUpdate();
		}
		base.FixedUpdate();
	}

	public override void Update()
	{
		base.Update();
		if (_finishedTimer != null)
		{
			_finishedTimer.Update();
		}
		if (_effectRunner != null)
		{
			_effectRunner.Update();
		}
		if (_migrationPopup != null)
		{
			_migrationPopup.Update();
			// Uses realtimeSinceStartup because migration sets Time.timeScale to 0. Ten seconds
			// after migration starts, the server destroys every remote player that is not ready,
			// which leads to _HandlePlayerDestroyed; a client gives up with a network error.
			if (Time.realtimeSinceStartup > _hostMigrationStartedAt + 10f)
			{
				// Reset first, so this timeout acts only once per migration.
				_hostMigrationStartedAt = float.MaxValue;
				if (NetworkServer.active)
				{
					// Loops over a copy, so the loop does not depend on the player list staying
					// the same while players are destroyed.
					NetPlayer[] players = NetPlayer.players.ToArray();
					foreach (NetPlayer player in players)
					{
						if (!player.isLocalPlayer && !player.ready)
						{
							NetworkServer.Destroy(player.gameObject);
						}
					}
				}
				else
				{
					Debug.Log("Timed out during host migration, treat this as a network error");
					_HandleNetworkError();
				}
			}
		}
		// Until the ready message is sent, the server repeats its status check every 2 seconds of
		// game time. If the first check was at Time.time 5.0 and play has not started by 15.0, it
		// is treated as a network error.
		if (NetworkServer.active && !_readyMessageSent)
		{
			if (_firstPlayerStatusChangedCheck > 0f && Time.time > _firstPlayerStatusChangedCheck + 10f)
			{
				Debug.Log("Player status check timed out, treat this as a network error");
				_HandleNetworkError();
			}
			else if (Time.time > _lastPlayerStatusChangedCheck + 2f)
			{
				_HandlePlayerStatusChanged();
			}
		}
	}

	public override void StartGame()
	{
		// Unlike the base class, this only records the request; play really starts in
		// _HandleReadyMessageReceived, which calls base.StartGame once the server says every
		// player is ready.
		_startGameCalled = true;
		_CheckReady();
	}

	public override void PrepareExitToMainMenu()
	{
		// Leaving for the main menu drops the connection and marks network objects for removal in
		// Cleanup.
		_removeNetworkObjectsOnCleanup = true;
		MonoBehaviourSingleton<NetManager>.instance.Disconnect();
		base.PrepareExitToMainMenu();
	}

	private void _CheckReady()
	{
		// StartGame, _Init and _HandleGameControllerStatusChanged each call this, so whichever of
		// them runs last marks the local players ready, which the server's checks read through
		// NetPlayer.ready.
		if (_startGameCalled && _setupCompleted && _allGameControllersReady)
		{
			foreach (NetPlayer localPlayer in NetPlayer.GetLocalPlayers())
			{
				localPlayer.ready = true;
			}
		}
	}

	protected override AbstractGameController _CreateGameController(string id)
	{
		// An id shorter than the prefix, or with any other start, gets a local controller that
		// shares this match's play stats.
		if (id.Length >= _REMOTE_PLAYER_PREFIX.Length && id.Substring(0, _REMOTE_PLAYER_PREFIX.Length) == _REMOTE_PLAYER_PREFIX)
		{
			return new RemoteGameController(id);
		}
		LocalGameController localGameController = new LocalGameController(id, "MULTIPLAYER_ONLINE");
		localGameController.gamePlayStats = _gamePlayStats;
		return localGameController;
	}

	protected override void _GamesFinished()
	{
		// Local players go back to status None, so they must report again before any later match.
		_gamePlaying = false;
		foreach (NetPlayer localPlayer in NetPlayer.GetLocalPlayers())
		{
			localPlayer.status = NetPlayer.ReadyStatus.None;
		}
		// Flows other than a single online match show their end flow at once; a single match, or
		// no flow, waits 3.5 seconds on a timer that Update advances, then
		// _HandleFinishedTimerCompleted shows the end popup.
		if (_gameTypeFlow != null && !(_gameTypeFlow is SingleOnlineMatchFlowController))
		{
			_gameInfoPopup.Close();
			_gameTypeFlow.ShowEndFlow(new List<AbstractGameController>(_gameControllers.Values));
		}
		else
		{
			_finishedTimer = new Timer(3.5f);
			_finishedTimer.complete += _HandleFinishedTimerCompleted;
		}
	}

	private void _SetupGameModelForNetPlayer(GameModel gameModel, NetPlayer player)
	{
		// One syncer is added for each of these data models the game model has, typed by its value
		// kind. The float syncers for CAMERA_OFFSET and TOWER_HEIGHT also get an extra value, −1
		// and 0.2.
		if (gameModel.ContainsDataModel("HEALTH"))
		{
			_dataModelSyncers.Add(new NetworkGameDataModelIntSyncer(player, "HEALTH", 				gameModel.GetDataModel<DataModelInt>("HEALTH")));
		}
		if (gameModel.ContainsDataModel("BRICK_LEFT"))
		{
			_dataModelSyncers.Add(new NetworkGameDataModelIntSyncer(player, "BRICK_LEFT", 				gameModel.GetDataModel<DataModelInt>("BRICK_LEFT")));
		}
		if (gameModel.ContainsDataModel("BRICKS_USED"))
		{
			_dataModelSyncers.Add(new NetworkGameDataModelIntSyncer(player, "BRICKS_USED", 				gameModel.GetDataModel<DataModelInt>("BRICKS_USED")));
		}
		if (gameModel.ContainsDataModel("NEXT_BRICK"))
		{
			_dataModelSyncers.Add(new NetworkGameDataModelStringSyncer(player, "NEXT_BRICK", 				gameModel.GetDataModel<DataModelString>("NEXT_BRICK")));
		}
		if (gameModel.ContainsDataModel("SPELL"))
		{
			_dataModelSyncers.Add(new NetworkGameDataModelStringSyncer(player, "SPELL", 				gameModel.GetDataModel<DataModelString>("SPELL")));
		}
		if (gameModel.ContainsDataModel("SPELL_DARK"))
		{
			_dataModelSyncers.Add(new NetworkGameDataModelStringSyncer(player, "SPELL_DARK", 				gameModel.GetDataModel<DataModelString>("SPELL_DARK")));
		}
		if (gameModel.ContainsDataModel("CAMERA_OFFSET"))
		{
			_dataModelSyncers.Add(new NetworkGameDataModelFloatSyncer(player, "CAMERA_OFFSET", 				gameModel.GetDataModel<DataModelFloat>("CAMERA_OFFSET"), -1f));
		}
		if (gameModel.ContainsDataModel("BRICKS_ZAPPED"))
		{
			_dataModelSyncers.Add(new NetworkGameDataModelIntSyncer(player, "BRICKS_ZAPPED", 				gameModel.GetDataModel<DataModelInt>("BRICKS_ZAPPED")));
		}
		if (gameModel.ContainsDataModel("WIZARD_INVINCIBLE"))
		{
			_dataModelSyncers.Add(new NetworkGameDataModelBoolSyncer(player, "WIZARD_INVINCIBLE", 				gameModel.GetDataModel<DataModelBool>("WIZARD_INVINCIBLE")));
		}
		if (gameModel.ContainsDataModel("TOWER_HEIGHT"))
		{
			_dataModelSyncers.Add(new NetworkGameDataModelFloatSyncer(player, "TOWER_HEIGHT", 				gameModel.GetDataModel<DataModelFloat>("TOWER_HEIGHT"), 0.2f));
		}
		if (gameModel.ContainsDataModel("BRICK_COUNT"))
		{
			_dataModelSyncers.Add(new NetworkGameDataModelIntSyncer(player, "BRICK_COUNT", 				gameModel.GetDataModel<DataModelInt>("BRICK_COUNT")));
		}
	}

	private bool _SetupNetworking()
	{
		// Network manager events are hooked before anything else, so a failure during the rest of
		// construction still reaches these handlers.
		MonoBehaviourSingleton<NetManager>.instance.disconnect += _HandleNetworkDisconnect;
		MonoBehaviourSingleton<NetManager>.instance.error += _HandleNetworkError;
		MonoBehaviourSingleton<NetManager>.instance.matchmakerError += _HandleMatchMakerError;
		NetPlayer.destroy += _HandlePlayerDestroyed;
		if (NetworkServer.active)
		{
			// A server that is alone in the match treats this as a network error and stops
			// construction there.
			if (NetPlayer.players.Count <= 1)
			{
				_HandleNetworkError();
				return false;
			}
			_SetupServerNetworking();
		}
		// Each helper is given its message id, and each handler is added here; Cleanup removes the
		// same pairs.
		_gameModeSetupMessageHelper = new NetworkWriterMessageHelper(112);
		_gameModeSetupMessageHelper.receiveMessage += _HandleGameModeSetupMessageReceived;
		_readyMessageHelper = new NetworkMessageHelper<ReadyMessage>(117, true);
		_readyMessageHelper.receiveMessage += _HandleReadyMessageReceived;
		_gameStateMessageHelper = new ServerClientNetworkMessageHelper<PlayerStringFloatMessage, 			TimestampedPlayerStringFloatMessage>(101);
		_gameStateMessageHelper.clientReceiveMessage += _HandleClientGameStateMessageReceived;
		_gameStateMessageHelper.serverReceiveMessage += _HandleServerGameStateMessageReceived;
		_gameBaskStateMessageHelper = new NetworkMessageHelper<BaskStateDataMessage>(114, true);
		_gameBaskStateMessageHelper.receiveMessage += _HandleBaskGameStateMessageReceived;
		_gameEndMessageHelper = new NetworkMessageHelper<PlayerFloatMessage>(102, true);
		_gameEndMessageHelper.receiveMessage += _HandleGameEndMessageReceived;
		_gameWonMessageHelper = new NetworkMessageHelper<GameWonMessage>(103, true);
		_gameWonMessageHelper.receiveMessage += _HandleGameWonMessageReceived;
		_gameStateAtTimeMessageHelper = new ServerClientNetworkMessageHelper<FloatMessage, 			PlayerStringFloatMessage>(111);
		_gameStateAtTimeMessageHelper.clientReceiveMessage += _HandleClientGameStateAtTimeMessageReceived;
		_gameStateAtTimeMessageHelper.serverReceiveMessage += _HandleServerGameStateAtTimeMessageReceived;
		_audioMessageHelper = new NetworkMessageHelper<AudioEffectMessage>(115, false);
		_audioMessageHelper.receiveMessage += _HandleAudioMessageReceived;
		return true;
	}

	private void _SetupServerNetworking()
	{
		// Only the server watches player status, from construction and again after taking over as
		// host in migration.
		foreach (NetPlayer player in NetPlayer.players)
		{
			player.statusChange += _HandlePlayerStatusChanged;
		}
	}

	private void _RequestStatesAtTime(float timestamp)
	{
		// Counts the players that are not being destroyed. While the migration popup is open and
		// more than one such player remains, no states are requested.
		int localPlayers = NetPlayer.players.Count;
		foreach (NetPlayer player in NetPlayer.players)
		{
			if (player.destroying)
			{
				localPlayers--;
			}
		}
		if (_migrationPopup != null && localPlayers > 1)
		{
			return;
		}
		// Once a winner is known no more states are gathered; otherwise each timestamp is
		// requested from the clients only once, and the empty entry made here is filled by
		// _HandleServerGameStateAtTimeMessageReceived.
		if (_winningControllerIds != null && _winningControllerIds.Length != 0)
		{
			Debug.Log("Winner has been determined, cancelling");
		}
		else if (!_gameStatesAtTime.ContainsKey(timestamp))
		{
			_gameStatesAtTime.Add(timestamp, new Dictionary<AbstractGameController, string>());
			_gameStateAtTimeMessageHelper.SendToClients(new FloatMessage(timestamp));
		}
	}

	protected override void _PauseGame(string controllerId, bool useMenu = true)
	{
		// An online game is never paused: besides the optional pause menu, every controller gets
		// DisableControl followed by ResumeControl, and the controllers themselves are not paused.
		_gameInfoPopup.Close();
		if (useMenu)
		{
			List<string> controllerIds = new List<string>(_gameControllers.Keys);
			_pauseMenu.Enable(controllerId, controllerIds);
		}
		if (_gameControllers != null)
		{
			foreach (AbstractGameController gameController in _gameControllers.Values)
			{
				gameController.DisableControl();
				gameController.ResumeControl();
			}
		}
	}

	private void _SendGameSetup(NetworkConnection conn)
	{
		// A null connection, or one that was already sent the setup, is skipped; the game mode
		// writes its setup into the writer, which goes to that one connection.
		if (conn != null && !_setupConnections.Contains(conn))
		{
			_setupConnections.Add(conn);
			NetworkWriter writer = _gameModeSetupMessageHelper.StartWriter();
			_gameMode.GetSetup(writer);
			_gameModeSetupMessageHelper.SendWriterToConnection(writer, conn);
		}
	}

	protected override string _GetStartState()
	{
		return "INTRO";
	}

	private void _ShowEndPopup(bool gameFinished = true)
	{
		// Builds the end popup for the first local player whose controller belongs to the current
		// user, then stops, so only one popup is made.
		bool privateGame = _gameSetup.privateGame;
		IUser user = MonoBehaviourSingleton<UserManager>.instance.currentUser;
		foreach (NetPlayer localPlayer in NetPlayer.GetLocalPlayers())
		{
			AbstractGameController gameController = _netPlayerGameControllers[localPlayer];
			if (gameController.user != user)
			{
				continue;
			}
			_CleanupPauseMenu();
			PlayerStats playerStats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");
			PlayerRankStruct localPlayerRankStruct = null;
			int originalExperience = playerStats.experience;
			List<PlayerRankStruct> playerRankStructs = new List<PlayerRankStruct>();
			// When the match did not finish (a quit), every rank and experience value is −1;
			// private games also show −1 experience.
			int rank = (gameFinished ? gameController.gameModel.GetDataModel<DataModelInt>("MATCH_RANK").value : (-1));
			localPlayerRankStruct = new PlayerRankStruct(localPlayer, rank);
			localPlayerRankStruct.experience = ((gameFinished && !privateGame) ? 				PlayerLevelManager.GetExperienceEarned(rank, _gameControllers.Count, _gameModeModel.type) : (-1));
			playerRankStructs.Add(localPlayerRankStruct);
			foreach (NetPlayer netPlayer in _netPlayerGameControllers.Keys)
			{
				AbstractGameController nextGameController = _netPlayerGameControllers[netPlayer];
				if (gameController != nextGameController)
				{
					int nextRankId = (gameFinished ? nextGameController.gameModel.GetDataModel<DataModelInt>("MATCH_RANK").value : (-1));
					int nextRankExperienceEarned = (gameFinished && !privateGame) ? 						PlayerLevelManager.GetExperienceEarned(nextRankId, _gameControllers.Count, _gameModeModel.type) : (-1);
					playerRankStructs.Add(new PlayerRankStruct(netPlayer, nextRankId, nextRankExperienceEarned));
				}
			}
			// Public games change saved experience. A finished match adds the earned experience
			// and updates the local level; a quit takes away 250. The total is clamped at 0, so
			// 100 experience after a quit gives 100 − 250 = −150, which becomes 0 before the user
			// is saved.
			int experienceChanged = -1;
			if (!_gameSetup.privateGame)
			{
				if (gameFinished)
				{
					experienceChanged = localPlayerRankStruct.experience;
					playerStats.experience += experienceChanged;
					localPlayer.level = 						Singleton<PlayerLevelManager>.instance.GetLevel(playerStats.experience);
				}
				else
				{
					experienceChanged = -250;
					playerStats.experience += experienceChanged;
				}
				playerStats.experience = Mathf.Max(playerStats.experience, 0);
				Singleton<SaveDataManager>.instance.SaveUser(user);
			}
			// Only one level popup is created; its close handler depends on whether the match
			// finished or was quit.
			if (_levelUpdatePopup == null)
			{
				_levelUpdatePopup = new LevelUpdatePopup(_netplayersAtStartup, localPlayerRankStruct, playerRankStructs, experienceChanged, 					originalExperience, playerStats.experience, !_gameSetup.privateGame);
				if (gameFinished)
				{
					_levelUpdatePopup.close += _HandleLevelUpdatePopupClosed;
				}
				else
				{
					_levelUpdatePopup.close += _HandleLevelUpdatePopupClosedOnQuit;
				}
				_levelUpdatePopup.Open();
			}
			break;
		}
	}

	private void _UpdateEloScore(bool disconnect = false)
	{
		// Private games never change Elo, and the _eloScoreUpdated flag keeps it to one update per
		// match.
		if (_gameSetup.privateGame || _eloScoreUpdated)
		{
			return;
		}
		// On a quit or network error, every local player gets rank count+1 and every remote player
		// rank 1, so locals lose to all. With 3 controllers, local rank 4 and remote rank 1. The
		// lock on MATCH_RANK is lifted to write and then put back.
		if (disconnect)
		{
			foreach (NetPlayer player in NetPlayer.players)
			{
				AbstractGameController controller = _netPlayerGameControllers[player];
				int rank = (player.isLocalPlayer ? (_gameControllers.Count + 1) : 1);
				DataModelInt matchRankDataModel = controller.gameModel.GetDataModel<DataModelInt>("MATCH_RANK");
				bool matchRankDataModelLocked = matchRankDataModel.locked;
				matchRankDataModel.locked = false;
				matchRankDataModel.value = rank;
				matchRankDataModel.locked = matchRankDataModelLocked;
			}
		}
		foreach (NetPlayer localPlayer in NetPlayer.GetLocalPlayers())
		{
			AbstractGameController controller2 = _netPlayerGameControllers[localPlayer];
			int rank2 = controller2.gameModel.GetDataModel<DataModelInt>("MATCH_RANK").value;
			List<MatchResultData> opposingResults = new List<MatchResultData>();
			foreach (AbstractGameController otherController in _gameControllers.Values)
			{
				if (controller2 != otherController)
				{
					int otherRank = otherController.gameModel.GetDataModel<DataModelInt>("MATCH_RANK").value;
					int otherEloScore = _gameControllerEloScores[otherController];
					// A lower rank is better: same rank scores 0.5, a better rank 1 and a worse
					// rank 0, against each opponent's Elo from the start of the match.
					float score = ((rank2 == otherRank) ? 0.5f : ((rank2 < otherRank) ? 1 : 0));
					opposingResults.Add(new MatchResultData(otherEloScore, score));
				}
			}
			// The new Elo is clamped at 0, stored on the player and registered on the Elo
			// leaderboard for the current user.
			int eloScore = Mathf.Max(0, EloUtil.CalculateScore(localPlayer.eloScore, opposingResults));
			localPlayer.eloScore = eloScore;
			Singleton<LeaderboardManager>.instance.GetLeaderboard(Singleton<LeaderboardId>.instance.ELO_SCORE).RegisterScore(MonoBehaviourSingleton<UserManager>.instance.currentUser, eloScore);
		}
		_eloScoreUpdated = true;
	}

	protected override void _SetupGameTypeFlow()
	{
		// Passes setup data and inputs to flows that accept them; cup flows get
		// _HandleCupModeSelect and other multiplayer flows get _HandleModeSelect.
		if (_gameTypeFlow is IGameSetupDataInjecatble)
		{
			((IGameSetupDataInjecatble)_gameTypeFlow).SetGameSetupData(_gameSetup);
		}
		if (_gameTypeFlow is IInputsInjectable)
		{
			((IInputsInjectable)_gameTypeFlow).SetInputs(_inputs);
		}
		if (_gameTypeFlow is AbstractMultiplayerGameTypeFlowController)
		{
			AbstractMultiplayerGameTypeFlowController multiFlow = (AbstractMultiplayerGameTypeFlowController)_gameTypeFlow;
			multiFlow.next += _HandleNext;
			multiFlow.retry += _HandleRetry;
			multiFlow.quit += _HandleQuit;
			if (_gameTypeFlow is CupMatchFlowController)
			{
				multiFlow.modeSelect += _HandleCupModeSelect;
			}
			else
			{
				multiFlow.modeSelect += _HandleModeSelect;
			}
		}
	}

	/// <summary>
	/// Nothing to resume, since _PauseGame never pauses the controllers.
	/// </summary>
	protected override void _HandleResumeGame()
	{
	}

	protected override void _HandleQuitGame()
	{
		// Quitting needs a confirmation popup; both buttons remove it through
		// _CleanupConfirmPopup.
		_confirmPopup = new ConfirmPopup(LanguageManager.Gets("POPUP_QUIT_TITLE"), LanguageManager.Gets("POPUP_QUIT_MESSAGE"));
		_confirmPopup.confirm += _HandleQuitConfirmed;
		_confirmPopup.cancel += _HandleQuitCanceled;
		_confirmPopup.Open();
	}

	private void _HandleQuitConfirmed(ConfirmPopup popup)
	{
		_CleanupConfirmPopup();
		MonoBehaviourSingleton<AudioManager>.instance.StopMusic(null);
		// A confirmed quit counts as a disconnect for Elo, so local players rank last. Time is
		// frozen and, once the screen is left, _QuitAndDisconnect drops the connection and shows
		// the end popup as unfinished.
		_UpdateEloScore(true);
		Time.timeScale = 0f;
		MonoBehaviourSingleton<RumbleManager>.instance.StopAllRumble();
		_ExitGameScreen(_QuitAndDisconnect);
	}

	private void _HandleQuitCanceled(ConfirmPopup popup)
	{
		_CleanupConfirmPopup();
	}

	private void _QuitAndDisconnect()
	{
		_removeNetworkObjectsOnCleanup = true;
		MonoBehaviourSingleton<NetManager>.instance.Disconnect();
		_ShowEndPopup(false);
	}

	protected override void _HandleAction(string actionId, float value)
	{
		base._HandleAction(actionId, value);
		foreach (string controllerId in _gameControllers.Keys)
		{
			// Matches actions named PLAYER_OVERVIEW followed by a controller id and ignores them
			// while time is frozen. A positive value opens the info popup, closing the one-time
			// button popup, unless host migration is on screen; a value of zero closes it.
			if (Time.timeScale == 0f || !(actionId == "PLAYER_OVERVIEW" + controllerId))
			{
				continue;
			}
			if (value > 0f)
			{
				if (_migrationPopup == null)
				{
					if (_gameInfoButtonPopup != null)
					{
						_gameInfoButtonPopup.Close();
					}
					_gameInfoPopup.Open();
				}
			}
			else if (value == 0f)
			{
				_gameInfoPopup.Close();
			}
		}
	}

	private void _HandleLevelUpdatePopupClosed(BasePopup popup)
	{
		_CleanupLevelUpdatePopup();
		MonoBehaviourSingleton<AudioManager>.instance.StopMusic(null);
		// A finished match leaves for the lobby, storing action counts first in _GoToLobby.
		_ExitGameScreen(_GoToLobby);
	}

	private void _HandleLevelUpdatePopupClosedOnQuit(BasePopup popup)
	{
		_CleanupLevelUpdatePopup();
		// After a quit, invitees go to the main menu. Others go to online player select unless
		// this is a quick match whose remote setting quickMatchRandomRandom is off, in which case
		// they go to game mode select.
		if (_inviteMode == GameSetupData.InviteMode.INVITEE)
		{
			_OnGameQuit("MAIN_MENU");
		}
		else if (_gameSetup.gameTypeFlowModel.id != "QUICK_MATCH" || Singleton<SaveDataManager>.instance.GetSaveModel<RemoteSettings>("RS").quickMatchRandomRandom)
		{
			_OnGameQuit("ONLINE_PLAYER_SELECT");
		}
		else
		{
			_OnGameQuit("GAME_MODE_SELECT");
		}
	}

	private void _HandleGameModeSetupMessageReceived(NetworkReader reader)
	{
		// Clients run _Init when the setup arrives, and the server runs it from its status check.
		// Only the first setup is applied, because the game mode is set up before _Init.
		if (!_initialized)
		{
			_gameMode.SetSetup(reader);
			_Init();
		}
	}

	private void _HandleGameControllerStatusChanged()
	{
		// Recomputes from all controllers on every change; only when every one is ready does it go
		// on to _CheckReady.
		_allGameControllersReady = true;
		foreach (AbstractGameController gameController in _gameControllers.Values)
		{
			if (!gameController.ready)
			{
				_allGameControllersReady = false;
				break;
			}
		}
		if (_allGameControllersReady)
		{
			_CheckReady();
		}
	}

	private void _HandlePlayerStatusChanged()
	{
		// Only the server coordinates the start; clients return at once.
		if (!NetworkServer.active)
		{
			return;
		}
		if (!_readyMessageSent)
		{
			bool allPlayersAlive = true;
			foreach (NetPlayer player in NetPlayer.players)
			{
				List<NetPlayer> localPlayers = new List<NetPlayer>(NetPlayer.GetLocalPlayers());
				// Remote players that are being destroyed are ignored; all the others must report
				// Waiting before setup is sent. This phase repeats on every check, but _Init and
				// _SendGameSetup each act only once per player.
				if (!localPlayers.Contains(player) && !player.destroying && player.status != NetPlayer.ReadyStatus.Waiting)
				{
					allPlayersAlive = false;
				}
			}
			if (allPlayersAlive)
			{
				_Init();
				foreach (NetPlayer player2 in NetPlayer.players)
				{
					_SendGameSetup(player2.connectionToClient);
				}
			}
			bool allPlayersReady = true;
			foreach (NetPlayer player3 in NetPlayer.players)
			{
				// The ready message goes out once, when every player not being destroyed is ready;
				// this also ends the polling in Update.
				if (!player3.destroying && !player3.ready)
				{
					allPlayersReady = false;
				}
			}
			if (allPlayersReady)
			{
				_readyMessageHelper.Send(new ReadyMessage());
				_readyMessageSent = true;
			}
		}
		// Records when the check ran, for the 2 second retry and the 10 second timeout in Update.
		_lastPlayerStatusChangedCheck = Time.time;
		if (_firstPlayerStatusChangedCheck < 0f)
		{
			_firstPlayerStatusChangedCheck = _lastPlayerStatusChangedCheck;
		}
	}

	private void _HandleReadyMessageReceived(MessageBase msg)
	{
		// Removes itself so a later ready message, such as the one after host migration, cannot
		// start the game a second time.
		_readyMessageHelper.receiveMessage -= _HandleReadyMessageReceived;
		_gamePlaying = true;
		base.StartGame();
	}

	protected override void _HandleStateRequested(AbstractGameController gameController, string state, object data)
	{
		// Requests for a remote player's controller are dropped, since its states arrive from the
		// network. Controllers whose player has left change state directly at the end of this
		// method.
		if (_gameControllerNetPlayers.ContainsKey(gameController))
		{
			NetPlayer netPlayer = _gameControllerNetPlayers[gameController];
			if (!netPlayer.isLocalPlayer)
			{
				return;
			}
			// BASK is sent straight to every peer with the bask data; any other state goes to the
			// server with the controller's timestamp and an optional float.
			if (state == "BASK")
			{
				BaskStateData baskStateData = (BaskStateData)data;
				Debug.Log("_gameBaskStateMessageHelper.Send from _HandleStateRequested");
				BaskStateDataMessage baskStateDataMessage = 					new BaskStateDataMessage(baskStateData.towerValues, baskStateData.winningControllerIds, 					false);
				baskStateDataMessage.player = netPlayer;
				_gameBaskStateMessageHelper.Send(baskStateDataMessage);
				return;
			}
			TimestampedPlayerStringFloatMessage playerStringFloatMessage = new TimestampedPlayerStringFloatMessage();
			playerStringFloatMessage.player = netPlayer;
			playerStringFloatMessage.timestamp = gameController.GetCurrentStateTimestamp();
			playerStringFloatMessage.stringValue = state;
			if (data is float)
			{
				playerStringFloatMessage.floatValue = (float)data;
			}
			// The request is remembered per player, so it can be resent after host migration.
			if (!_lastSentLocalGameStateRequestMessage.ContainsKey(netPlayer))
			{
				_lastSentLocalGameStateRequestMessage.Add(netPlayer, playerStringFloatMessage);
			}
			else
			{
				_lastSentLocalGameStateRequestMessage[netPlayer] = playerStringFloatMessage;
			}
			_gameStateMessageHelper.SendToServer(playerStringFloatMessage);
		}
		else
		{
			gameController.stateMachine.ChangeState(state, data);
		}
	}

	private void _HandleClientGameStateMessageReceived(MessageBase msg)
	{
		PlayerStringFloatMessage playerStringFloatMessage = (PlayerStringFloatMessage)msg;
		uint playerNetId = playerStringFloatMessage.playerNetId;
		string state = playerStringFloatMessage.stringValue;
		float nextStateTimestamp = playerStringFloatMessage.floatValue;
		// On each client, the state relayed by the server is applied to that player's controller,
		// using the float as the next state's timestamp.
		AbstractGameController gameController = _gameControllers[NetPlayer.GetPlayerIdByNetId(playerNetId)];
		string currentGameState = gameController.stateMachine.state;
		// An end asked for after the win is dropped: a client's mode still plays then, and its
		// time limit can end a puzzle again once the board is on the roof or basking.
		if ((state == "FINISH" || state == "FINISH_REQUESTED" || state == "WIN_REQUESTED") && (currentGameState == "BASK" || currentGameState == "ROOF"))
		{
			Debug.Log("State change rules not met, ignoring...");
		}
		else
		{
			gameController.stateMachine.ChangeState(state, nextStateTimestamp);
		}
		// When BASK arrives and some controllers have lost their player, those controllers are
		// moved to BASK as well, so they do not stay behind. Equal counts mean every controller
		// still has a player.
		if (!(state == "BASK") || _gameControllerNetPlayers.Count == _gameControllers.Count)
		{
			return;
		}
		List<AbstractGameController> missingControllers = new List<AbstractGameController>();
		foreach (AbstractGameController controller in _gameControllers.Values)
		{
			bool exists = true;
			// exists stays true only for controllers that have no player left, which are the ones
			// collected.
			foreach (AbstractGameController netPlayerController in _netPlayerGameControllers.Values)
			{
				if (netPlayerController == controller)
				{
					exists = false;
					break;
				}
			}
			if (exists)
			{
				missingControllers.Add(controller);
			}
		}
		foreach (AbstractGameController missingController in missingControllers)
		{
			missingController.stateMachine.ChangeState(state, nextStateTimestamp);
		}
	}

	private void _HandleServerGameStateMessageReceived(MessageBase msg)
	{
		TimestampedPlayerStringFloatMessage playerStringFloatMessage = (TimestampedPlayerStringFloatMessage)msg;
		NetPlayer player = playerStringFloatMessage.player;
		string state = playerStringFloatMessage.stringValue;
		float nextStateTimestamp = playerStringFloatMessage.floatValue;
		float timestamp = playerStringFloatMessage.timestamp;
		// The server relays the request to every client, itself included, and then asks all
		// clients for their states at the sender's timestamp.
		_gameStateMessageHelper.SendToClients(new PlayerStringFloatMessage(player, state, nextStateTimestamp));
		_RequestStatesAtTime(timestamp);
	}

	private void _HandleBaskGameStateMessageReceived(MessageBase msg)
	{
		BaskStateDataMessage baskStateDataMessage = (BaskStateDataMessage)msg;
		BaskStateData baskStateData = new BaskStateData(baskStateDataMessage.towerValues, 			baskStateDataMessage.winningControllerIds);
		// In puzzle mode only the sender's controller moves to BASK, and a sender that no longer
		// exists is ignored; in other modes every controller moves to BASK. Local controllers
		// update their stats first.
		if (_gameMode is PuzzleGameMode)
		{
			string baskPlayerId = NetPlayer.GetPlayerIdByNetId(baskStateDataMessage.playerNetId);
			if (!string.IsNullOrEmpty(baskPlayerId))
			{
				AbstractGameController gameController = _gameControllers[baskPlayerId];
				if (gameController is LocalGameController)
				{
					((LocalGameController)gameController).UpdateStats(baskStateData.towerValues, 						baskStateData.winningControllerIds);
				}
				gameController.stateMachine.ChangeState("BASK", baskStateData);
			}
			else
			{
				Debug.LogWarning("Received BaskGameStateMessage with no longer existing originating player, ignoring...");
			}
		}
		else
		{
			foreach (AbstractGameController gameController2 in _gameControllers.Values)
			{
				if (gameController2 is LocalGameController)
				{
					((LocalGameController)gameController2).UpdateStats(baskStateData.towerValues, 						baskStateData.winningControllerIds);
				}
				gameController2.stateMachine.ChangeState("BASK", baskStateData);
			}
		}
	}

	/// <summary>
	/// Does nothing online; game ends go through _HandleGameEnded and the game end message instead.
	/// </summary>
	protected override void _HandleGameEndRequest(string id, float towerValue)
	{
	}

	protected override void _HandleGameEnded(string id, float towerValue)
	{
		AbstractGameController gameController = _gameControllers[id];
		// A controller with a player broadcasts its end, and every peer applies the base handling
		// when the message arrives; a controller without a player ends locally.
		if (_gameControllerNetPlayers.ContainsKey(gameController))
		{
			PlayerFloatMessage playerFloatMessage = new PlayerFloatMessage();
			playerFloatMessage.player = _gameControllerNetPlayers[gameController];
			playerFloatMessage.value = towerValue;
			_gameEndMessageHelper.Send(playerFloatMessage);
		}
		else
		{
			base._HandleGameEnded(id, towerValue);
		}
	}

	private void _HandleGameEndMessageReceived(MessageBase msg)
	{
		PlayerFloatMessage playerFloatMessage = (PlayerFloatMessage)msg;
		uint playerNetId = playerFloatMessage.playerNetId;
		float finalTowerValue = playerFloatMessage.value;
		// The sender's net id is mapped back to its controller before the base end handling.
		AbstractGameController gameController = _gameControllers[NetPlayer.GetPlayerIdByNetId(playerNetId)];
		base._HandleGameEnded(gameController.id, finalTowerValue);
	}

	protected override void _HandleGameModeEndRequest(string[] ids, float[] towerValues)
	{
	}

	protected override void _HandleGameWon(string[] ids, float[] towerValues, 		List<MatchRankData> matchRanks, bool defaultWin)
	{
		// Each peer sends at most one win message; the win itself is applied only when a win
		// message is received, so all peers apply the same result.
		if (_gameWon || _gameWonMessageSent)
		{
			Debug.Log("_HandleGameWon: game is already won, don't send again");
			return;
		}
		GameWonMessage gameWonMessage = new GameWonMessage(towerValues, ids, matchRanks, defaultWin);
		_gameWonMessageHelper.Send(gameWonMessage);
		_gameWonMessageSent = true;
	}

	private void _HandleGameWonMessageReceived(MessageBase msg)
	{
		// Only the first win message received is applied; it also disables pause and updates Elo
		// as a normal result.
		if (_gameWon)
		{
			Debug.Log("_HandleGameWonMessageReceived: game is already won, ignoring message");
			return;
		}
		GameWonMessage gameWonMessage = (GameWonMessage)msg;
		_gameMode.PreGameModeEnd();
		base._HandleGameWon(gameWonMessage.winningControllerIds, gameWonMessage.towerValues, gameWonMessage.matchRanks, gameWonMessage.defaultWin);
		_DisablePause();
		_gameWon = true;
		_UpdateEloScore();
	}

	private void _HandleClientGameStateAtTimeMessageReceived(MessageBase serverMessage)
	{
		FloatMessage floatMessage = (FloatMessage)serverMessage;
		float timestamp = floatMessage.value;
		// Each client answers for its local players with their state at the server's timestamp.
		foreach (NetPlayer localPlayer in NetPlayer.GetLocalPlayers())
		{
			AbstractGameController gameController = _netPlayerGameControllers[localPlayer];
			string state = gameController.GetStateAtTime(timestamp);
			_gameStateAtTimeMessageHelper.SendToServer(new PlayerStringFloatMessage(localPlayer, state, timestamp));
		}
	}

	private void _HandleServerGameStateAtTimeMessageReceived(MessageBase clientMessage)
	{
		PlayerStringFloatMessage playerStringFloatMessage = (PlayerStringFloatMessage)clientMessage;
		uint playerNetId = playerStringFloatMessage.playerNetId;
		float timestamp = playerStringFloatMessage.floatValue;
		string state = playerStringFloatMessage.stringValue;
		AbstractGameController gameController = _gameControllers[NetPlayer.GetPlayerIdByNetId(playerNetId)];
		// Only the first answer per controller is kept, and only for timestamps the server
		// requested; answers for timestamps already handled or removed are ignored.
		if (_gameStatesAtTime.ContainsKey(timestamp) && !_gameStatesAtTime[timestamp].ContainsKey(gameController))
		{
			_gameStatesAtTime[timestamp].Add(gameController, state);
			_CheckGameStatesAtTime();
		}
	}

	/// <summary>
	/// Handles the earliest pending timestamp once every player still in the match has answered.
	/// With 4.0 holding 2 of 3 answers and 5.5 complete, nothing happens; when 4.0 completes, it is
	/// handled and the recursive check then handles 5.5.
	/// </summary>
	private void _CheckGameStatesAtTime()
	{
		List<float> keys = new List<float>();
		List<float> matchingKeys = new List<float>();
		foreach (float timestamp in _gameStatesAtTime.Keys)
		{
			keys.Add(timestamp);
			if (_gameStatesAtTime[timestamp].Count >= _netPlayerGameControllers.Count)
			{
				matchingKeys.Add(timestamp);
			}
		}
		if (matchingKeys.Count > 0)
		{
			keys.Sort();
			matchingKeys.Sort();
			if (keys[0] == matchingKeys[0])
			{
				_HandleGameStatesAtTime(matchingKeys[0]);
			}
		}
	}

	private void _HandleGameStatesAtTime(float timestamp)
	{
		string stateText = "States at " + timestamp + " for each player: ";
		foreach (AbstractGameController controller in _gameStatesAtTime[timestamp].Keys)
		{
			stateText = stateText + "\n" + controller.id + ": " + _gameStatesAtTime[timestamp][controller];
		}
		// The game mode judges the states, and the entry is removed before the next check, so that
		// check can move on to the following timestamp.
		_gameMode.HandleGameStates(_gameStatesAtTime[timestamp]);
		_gameStatesAtTime.Remove(timestamp);
		_CheckGameStatesAtTime();
	}

	private void _HandlePlaySfx(string audioName, float volume, float delay, float pitch)
	{
		// Every sound this peer plays is also sent to the other peers.
		AudioEffectMessage audioEffectMessage = new AudioEffectMessage(audioName, volume, delay, 		pitch);
		_audioMessageHelper.Send(audioEffectMessage);
	}

	private void _HandleAudioMessageReceived(MessageBase msg)
	{
		AudioEffectMessage audioEffectMessage = (AudioEffectMessage)msg;
		MonoBehaviourSingleton<AudioManager>.instance.PlaySfx(audioEffectMessage.audioName, 			audioEffectMessage.volume, audioEffectMessage.delay, audioEffectMessage.pitch);
	}

	private void _HandlePlayerDestroyed(NetPlayer player)
	{
		// The player's status handler is removed on every peer; only players that still had a
		// controller go through the game cleanup below.
		player.statusChange -= _HandlePlayerStatusChanged;
		if (_netPlayerGameControllers != null && _netPlayerGameControllers.ContainsKey(player))
		{
			AbstractGameController gameController = _netPlayerGameControllers[player];
			_netPlayerGameControllers.Remove(player);
			_gameControllerNetPlayers.Remove(gameController);
			float towerHeight = gameController.gameModel.GetDataModel<DataModelFloat>("TOWER_HEIGHT").value;
			// If no winner is known yet, the player's game ends with its current tower height; its
			// wizard is turned off either way.
			if (_winningControllerIds == null || _winningControllerIds.Length <= 0)
			{
				_gameMode.GameEnd(gameController.id, towerHeight);
			}
			gameController.wizard.active = false;
			// In puzzle mode a player that left on the roof goes straight to BASK with the current
			// results.
			if (gameController.stateMachine.state == "ROOF" && _gameMode is PuzzleGameMode)
			{
				Debug.Log("Immediately forwarding destroyed player to bask state");
				gameController.stateMachine.ChangeState("BASK", new BaskStateData(_towerValues, _winningControllerIds));
			}
			if (NetworkServer.active)
			{
				// Outside puzzle mode the server takes a roofed player out of the winners, along
				// with the tower value at the same index. If no winners remain, a bask message is
				// sent with the empty lists.
				if (gameController.stateMachine.state == "ROOF" && !(_gameMode is PuzzleGameMode))
				{
					List<string> winningControllerIdsList = new List<string>(_winningControllerIds);
					List<float> towerValuesList = new List<float>(_towerValues);
					if (winningControllerIdsList.Contains(gameController.id))
					{
						int index = winningControllerIdsList.IndexOf(gameController.id);
						winningControllerIdsList.RemoveAt(index);
						towerValuesList.RemoveAt(index);
					}
					_winningControllerIds = winningControllerIdsList.ToArray();
					_towerValues = towerValuesList.ToArray();
					if (_winningControllerIds.Length == 0)
					{
						Debug.Log("_gameBaskStateMessageHelper.Send from _HandlePlayerDestroyed");
						BaskStateDataMessage baskStateDataMessage = new BaskStateDataMessage(_towerValues, 							_winningControllerIds, true);
						baskStateDataMessage.player = player;
						_gameBaskStateMessageHelper.Send(baskStateDataMessage);
					}
				}
				// The pending request at the current local timestamp is dropped and requested
				// again, so it now waits for one player fewer.
				float time = 0f;
				foreach (NetPlayer nextPlayer in _netPlayerGameControllers.Keys)
				{
					if (nextPlayer.isLocalPlayer)
					{
						time = _netPlayerGameControllers[nextPlayer].currentTimestamp;
						break;
					}
				}
				if (_gameStatesAtTime.ContainsKey(time))
				{
					_gameStatesAtTime.Remove(time);
				}
				_RequestStatesAtTime(time);
			}
		}
		// The server checks status again, since the player that left may have been the only one
		// holding up setup or the ready message.
		if (NetworkServer.active)
		{
			_HandlePlayerStatusChanged();
		}
	}

	private void _HandleFinishedTimerCompleted(Timer timer)
	{
		_finishedTimer.complete -= _HandleFinishedTimerCompleted;
		_finishedTimer = null;
		// Freezes time once the timer ends; only a single online match, or no flow, shows the end
		// popup here.
		Time.timeScale = 0f;
		if (_gameTypeFlow == null || _gameTypeFlow is SingleOnlineMatchFlowController)
		{
			_ShowEndPopup();
		}
	}

	private void _HandleNetworkDisconnect()
	{
		// Disconnects after the flow has finished are ignored, and on the server a disconnect is
		// always treated as a network error.
		if (_gameTypeFlow != null && _gameTypeFlow is AbstractMultiplayerGameTypeFlowController && ((AbstractMultiplayerGameTypeFlowController)_gameTypeFlow).finished)
		{
			return;
		}
		if (NetworkServer.active)
		{
			Debug.Log("Treating disconnect as network error since we are the original server");
			_HandleNetworkError();
			return;
		}
		string gameModeState = _gameMode.stateMachine.state;
		Debug.Log(gameModeState);
		// A client that loses the host before play is under way does not migrate and shows the
		// network error instead.
		if (string.IsNullOrEmpty(gameModeState) || gameModeState == "INTRO" || gameModeState == "COUNTDOWN")
		{
			Debug.Log("Treating disconnect as network error because of potential host migration edge cases!");
			_HandleNetworkError();
			return;
		}
		if (_gameControllers != null)
		{
			foreach (AbstractGameController gameController in _gameControllers.Values)
			{
				gameController.Pause();
			}
		}
		Time.timeScale = 0f;
		// If the match was already won, a single match shows the end popup and other flows show
		// the network error.
		if (_gameWon)
		{
			if (_gameTypeFlow == null || _gameTypeFlow is SingleOnlineMatchFlowController)
			{
				_removeNetworkObjectsOnCleanup = true;
				MonoBehaviourSingleton<NetManager>.instance.Disconnect();
				_ShowEndPopup();
			}
			else
			{
				_HandleNetworkError();
			}
			return;
		}
		// Starts host migration: controllers are paused, time frozen and input turned off, and the
		// migration timeout and status check timer are reset.
		_hostMigrationStartedAt = Time.realtimeSinceStartup;
		_firstPlayerStatusChangedCheck = -1f;
		Singleton<InputActionManager>.instance.inputEnabled = false;
		// Countdowns from an earlier migration are cleaned up before new ones can start.
		CountDownEffect[] countDownEffects = _countDownEffects.ToArray();
		foreach (CountDownEffect countDownEffect in countDownEffects)
		{
			countDownEffect.finish -= _HandleMigratedCountDownFinish;
			countDownEffect.Cleanup();
			_countDownEffects.Remove(countDownEffect);
		}
		// Handlers are removed before they are added, so repeated disconnects leave one
		// subscription each.
		_readyMessageHelper.receiveMessage -= _HandleReadyMessageAfterMigrationReceived;
		MonoBehaviourSingleton<NetManager>.instance.migrateAsHost -= _HandleMigratedAsHost;
		MonoBehaviourSingleton<NetManager>.instance.migrateAsClient -= _HandleMigratedAsClient;
		_pauseMenu.Disable();
		_CleanupConfirmPopup();
		if (_migrationPopup == null)
		{
			_migrationPopup = new HostMigrationPopup();
		}
		_migrationPopup.minTimeVisible += _HandleMigrationPopupMinTimeVisible;
		_migrationPopup.Open();
		if (_gameInfoPopup != null)
		{
			_gameInfoPopup.Close();
		}
		_readyMessageHelper.receiveMessage += _HandleReadyMessageAfterMigrationReceived;
		MonoBehaviourSingleton<NetManager>.instance.migrateAsHost += _HandleMigratedAsHost;
		MonoBehaviourSingleton<NetManager>.instance.migrateAsClient += _HandleMigratedAsClient;
		// Until the post-migration countdown finishes, another disconnect is treated as a network
		// error.
		MonoBehaviourSingleton<NetManager>.instance.disconnect -= _HandleNetworkDisconnect;
		MonoBehaviourSingleton<NetManager>.instance.disconnect += _HandleNetworkError;
		MonoBehaviourSingleton<NetManager>.instance.StartHostMigration();
	}

	private void _HandleMigrationPopupMinTimeVisible()
	{
		// Local players become ready only when both the popup's minimum time has passed and
		// migration is done; whichever of the two comes last sets them ready, here or in the
		// migrated handlers.
		_migrationPopup.minTimeVisible -= _HandleMigrationPopupMinTimeVisible;
		if (MonoBehaviourSingleton<NetManager>.instance.migrated)
		{
			_SetAllLocalPlayersReady();
		}
	}

	private void _HandleMigratedAsHost()
	{
		MonoBehaviourSingleton<NetManager>.instance.migrateAsHost -= _HandleMigratedAsHost;
		MonoBehaviourSingleton<NetManager>.instance.migrateAsClient -= _HandleMigratedAsClient;
		// The new host watches player status and sets remote players to None, so each must report
		// Ready again.
		_SetupServerNetworking();
		foreach (NetPlayer netPlayer in NetPlayer.players)
		{
			if (!netPlayer.isLocalPlayer)
			{
				netPlayer.status = NetPlayer.ReadyStatus.None;
			}
		}
		if (_migrationPopup.minTimeVisiblePassed)
		{
			_SetAllLocalPlayersReady();
		}
	}

	private void _HandleMigratedAsClient()
	{
		MonoBehaviourSingleton<NetManager>.instance.migrateAsHost -= _HandleMigratedAsHost;
		MonoBehaviourSingleton<NetManager>.instance.migrateAsClient -= _HandleMigratedAsClient;
		if (_migrationPopup.minTimeVisiblePassed)
		{
			_SetAllLocalPlayersReady();
		}
	}

	private void _SetAllLocalPlayersReady()
	{
		foreach (NetPlayer player in NetPlayer.GetLocalPlayers())
		{
			player.status = NetPlayer.ReadyStatus.Ready;
		}
	}

	private void _HandleReadyMessageAfterMigrationReceived(MessageBase msg)
	{
		_readyMessageHelper.receiveMessage -= _HandleReadyMessageAfterMigrationReceived;
		// The new server's ready message ends the migration timeout.
		_hostMigrationStartedAt = float.MaxValue;
		foreach (NetPlayer localPlayer in NetPlayer.GetLocalPlayers())
		{
			AbstractGameController gameController = _netPlayerGameControllers[localPlayer];
			// Each local player resends its last state request; a player that never sent one sends
			// its current state and timestamp instead.
			if (!_lastSentLocalGameStateRequestMessage.ContainsKey(localPlayer))
			{
				TimestampedPlayerStringFloatMessage playerStringFloatMessage = new TimestampedPlayerStringFloatMessage();
				playerStringFloatMessage.player = localPlayer;
				playerStringFloatMessage.timestamp = gameController.GetCurrentStateTimestamp();
				playerStringFloatMessage.stringValue = gameController.stateMachine.state;
				_lastSentLocalGameStateRequestMessage[localPlayer] = playerStringFloatMessage;
			}
			_gameStateMessageHelper.SendToServer(_lastSentLocalGameStateRequestMessage[localPlayer]);
		}
		_migrationPopup.close += _HandleMigrationPopupClosed;
		_migrationPopup.Close();
	}

	private void _HandleMigrationPopupClosed(BasePopup obj)
	{
		_migrationPopup.close -= _HandleMigrationPopupClosed;
		_migrationPopup.minTimeVisible -= _HandleMigrationPopupMinTimeVisible;
		_migrationPopup.Cleanup();
		_migrationPopup = null;
		// The server asks again for states at the local timestamp, so the game mode catches up
		// after migration.
		if (NetworkServer.active)
		{
			float time = 0f;
			foreach (NetPlayer player in _netPlayerGameControllers.Keys)
			{
				if (player.isLocalPlayer)
				{
					time = _netPlayerGameControllers[player].currentTimestamp;
					break;
				}
			}
			_RequestStatesAtTime(time);
		}
		// After orphaned objects are cleaned up, each local controller respawns its world objects
		// and starts a countdown before play resumes.
		MonoBehaviourSingleton<NetManager>.instance.CleanupOrphanedObjects();
		foreach (NetPlayer player2 in NetPlayer.GetLocalPlayers())
		{
			AbstractGameController gameController = _netPlayerGameControllers[player2];
			gameController.RespawnCurrentWorldObjects();
			gameController.SetInputActionLayer(Singleton<InputActionManager>.instance.inputLayer);
			CountDownEffect countDownEffect = new CountDownEffect(MonoBehaviourSingleton<UserManager>.instance.GetUserByControllerId(gameController.id), false, true, true, null);
			InjectionUtil.InjectEffect(gameController, countDownEffect);
			countDownEffect.finish += _HandleMigratedCountDownFinish;
			_effectRunner.AddEffect(countDownEffect);
			_countDownEffects.Add(countDownEffect);
		}
	}

	private void _HandleMigratedCountDownFinish(AbstractEffect effect)
	{
		effect.finish -= _HandleMigratedCountDownFinish;
		_countDownEffects.Remove((CountDownEffect)effect);
		// Normal disconnect handling comes back and play resumes: input on, controllers resumed,
		// data models synced and time running again.
		MonoBehaviourSingleton<NetManager>.instance.disconnect -= _HandleNetworkError;
		MonoBehaviourSingleton<NetManager>.instance.disconnect += _HandleNetworkDisconnect;
		Singleton<InputActionManager>.instance.inputEnabled = true;
		if (_gameControllers != null)
		{
			foreach (AbstractGameController gameController in _gameControllers.Values)
			{
				gameController.Resume();
			}
		}
		foreach (AbstractNetworkGameDataModelSyncer syncer in _dataModelSyncers)
		{
			syncer.Sync();
		}
		Time.timeScale = 1f;
	}

	private void _HandleNetworkError()
	{
		// Ignored once the flow has finished, and only one error popup is ever open.
		if (_gameTypeFlow != null && _gameTypeFlow is AbstractMultiplayerGameTypeFlowController && ((AbstractMultiplayerGameTypeFlowController)_gameTypeFlow).finished)
		{
			return;
		}
		if (_networkErrorPopup != null)
		{
			return;
		}
		_removeNetworkObjectsOnCleanup = true;
		MonoBehaviourSingleton<NetManager>.instance.Disconnect();
		Time.timeScale = 0f;
		// An error during play counts as a loss for Elo; input is turned back on because migration
		// may have turned it off.
		if (_gamePlaying)
		{
			_UpdateEloScore(true);
		}
		Singleton<InputActionManager>.instance.inputEnabled = true;
		_networkErrorPopup = new MessagePopup(LanguageManager.Gets("POPUP_NETWORK_ERROR_TITLE"), LanguageManager.Gets("POPUP_NETWORK_ERROR_MESSAGE"), false, true);
		_networkErrorPopup.close += _HandleMessageClose;
		_networkErrorPopup.Open();
	}

	private void _HandleMatchMakerError()
	{
		// A matchmaker error is only treated as a network error when no connection is available.
		if (!MonoBehaviourSingleton<NetManager>.instance.connectionAvailable)
		{
			_HandleNetworkError();
		}
	}

	private void _HandleMessageClose(BasePopup popup)
	{
		_CleanupNetworkErrorPopup();
		MonoBehaviourSingleton<AudioManager>.instance.StopMusic(null);
		// Closing the error popup leaves the game screen; invitees then go to the main menu and
		// everyone else to the lobby.
		_ExitGameScreen(_DisconnectAndExit);
	}

	private void _DisconnectAndExit()
	{
		Time.timeScale = 1f;
		_removeNetworkObjectsOnCleanup = true;
		MonoBehaviourSingleton<NetManager>.instance.Disconnect();
		if (_inviteMode == GameSetupData.InviteMode.INVITEE)
		{
			_OnGameQuit("MAIN_MENU");
		}
		else
		{
			_GoToLobby();
		}
	}

	private void _GoToLobby()
	{
		// Action counts are stored on the players before leaving for the lobby.
		_UpdateLocalPlayersNumActions();
		_OnGameQuit("ONLINE_LOBBY");
	}

	private void _HandleGameInfoButtonPopupClose(BasePopup popup)
	{
		_CleanupGameInfoButtonPopup();
	}

	protected override void _HandleNext()
	{
		// Moving on to the next match is only allowed while still connected.
		if (MonoBehaviourSingleton<NetManager>.instance.connected)
		{
			base._HandleNext();
		}
	}

	protected override void _HandleModeSelect()
	{
		_ExitGameScreen(_OnGameQuit);
	}

	private void _HandleCupModeSelect()
	{
		_ExitGameScreen(_OnCupQuit);
	}

	private void _OnCupQuit()
	{
		_UpdateLocalPlayersNumActions();
		Time.timeScale = 1f;
		// After a public cup match this peer disconnects and goes to online player select; a
		// private one stays connected and goes back to the lobby.
		if (!_gameSetup.privateGame)
		{
			_removeNetworkObjectsOnCleanup = true;
			MonoBehaviourSingleton<NetManager>.instance.Disconnect();
			_OnGameQuit("ONLINE_PLAYER_SELECT");
		}
		else
		{
			_OnGameQuit("ONLINE_LOBBY");
		}
	}

	private void _UpdateLocalPlayersNumActions()
	{
		// Before _Init the maps do not exist and nothing is stored; each local player's controller
		// is read as a LocalGameController.
		if (_netPlayerGameControllers == null)
		{
			return;
		}
		foreach (NetPlayer localPlayer in NetPlayer.GetLocalPlayers())
		{
			if (!(localPlayer == null) && _netPlayerGameControllers.ContainsKey(localPlayer))
			{
				AbstractGameController gameController = _netPlayerGameControllers[localPlayer];
				if (gameController != null)
				{
					localPlayer.numActionsLastGame = ((LocalGameController)gameController).numActions;
				}
			}
		}
	}

	protected override bool _GetReady()
	{
		// Ready only when every player in NetPlayer.players is ready, including those being
		// destroyed.
		bool ready = true;
		foreach (NetPlayer netPlayer in NetPlayer.players)
		{
			if (!netPlayer.ready)
			{
				ready = false;
			}
		}
		return ready;
	}
}
