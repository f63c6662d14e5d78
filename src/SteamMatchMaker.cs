/*
 * Matchmaking over Steam lobbies, in which every Steam operation is a command added to a
 * MatchingCommandQueue. The commands' result and error callbacks come back to handlers here, which
 * update the lobby state and the connection manager. Steam callbacks for lobby chat and data
 * changes rebuild the member list; on the host they also open or close one
 * SteamNetworkTransportTunnel per member. Clients reach the host through a tunnel on 127.0.0.1.
 * Update must run every frame to drive the queue, and with it the command timeouts, and to pump
 * the tunnels. Peer addresses are rewritten to Steam IDs before they are sent, and host migration
 * relies on this.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.NetworkSystem;
using Steamworks;

public class SteamMatchMaker : AbstractMatchMaker, IUpdatable
{
    private MatchingCommandQueue _commandQueue;

    /// <summary>
    /// Rebuilt from Steam on every lobby update and compared with the tunnel table to add or drop
    /// tunnels.
    /// </summary>
    private List<CSteamID> _currentLobbyMembers = new List<CSteamID>();

    private CSteamID _currentLobbyID;
    private CSteamID _currentLobbyOwner;

    /// <summary>
    /// Lobbies this client left or failed to join. Search results skip them, and creating a lobby
    /// clears the list.
    /// </summary>
    private List<ulong> _leftLobbyIDs = new List<ulong>();

    /// <summary>
    /// Seeded from SteamUser.BLoggedOn, then set by the server connect callbacks and returned by
    /// _GetConnectionAvailable.
    /// </summary>
    private bool _connected = true;

    private Callback<LobbyChatUpdate_t> _lobbyChatUpdateCallback;
    private Callback<LobbyDataUpdate_t> _lobbyDataUpdateCallback;
    private Callback<SteamServersConnected_t> _steamServersConnectedCallback;
    private Callback<SteamServersDisconnected_t> _steamServersDisconnectedCallback;
    private Callback<SteamServerConnectFailure_t> _steamServerConnectFailureCallback;

    public SteamMatchMaker()
    {
        _lobbyChatUpdateCallback = Callback<LobbyChatUpdate_t>.Create(_HandleLobbyChatUpdated);
        _lobbyDataUpdateCallback = Callback<LobbyDataUpdate_t>.Create(_HandleLobbyDataUpdated);
        _steamServersConnectedCallback = Callback<SteamServersConnected_t>.Create(_HandleSteamServersConnected);
        _steamServersDisconnectedCallback = Callback<SteamServersDisconnected_t>.Create(_HandleSteamServersDisconnected);
        _steamServerConnectFailureCallback = Callback<SteamServerConnectFailure_t>.Create(_HandleSteamServerConnectFailure);

        _connected = SteamUser.BLoggedOn();
        _currentLobbyID = new CSteamID();
        _commandQueue = new MatchingCommandQueue(_HandleCommandFailed);
        _commandQueue.Start();
    }

    /// <summary>
    /// Detaching _HandleCommandFailed from the queue before clearing and stopping it keeps that
    /// handler, and the leave command it queues, out of teardown.
    /// </summary>
    public override void Cleanup()
    {
        if (_netConnectionManager != null)
        {
            _netConnectionManager.preSendPeerInfo -= _HandlePreSendPeerInfo;
        }

        if (_commandQueue != null)
        {
            _commandQueue.errorCallback -= _HandleCommandFailed;

            _commandQueue.ClearFutureCommands();
            _commandQueue.Stop();
            _commandQueue = null;
        }

        _lobbyChatUpdateCallback.Unregister();
        _lobbyDataUpdateCallback.Unregister();
        _steamServersConnectedCallback.Unregister();
        _steamServersDisconnectedCallback.Unregister();
        _steamServerConnectFailureCallback.Unregister();

        _CleanupSteamTunnels();

        base.Cleanup();
    }

    private void _CleanupSteamTunnels()
    {
        SteamNetworkTransportTunnel.CleanupTunnels();
    }

    /// <summary>
    /// The app version passed here must equal the one CreateMatch writes, since the search filters
    /// on APP_VERSION equality. The count of lobbies found goes to _HandleSessionsFound.
    /// </summary>
    public override void FindMatch(bool regional = true, int targetMatchSpace = 1, string selectedWorld = null, string selectedType = null, string selectedMatchType = null, int eloScore = 0, int eloSearchRange = 0)
    {
        _Log("Finding match...");

        _commandQueue.AddCommand(new SteamMatchingFindSessionsCommand(12, Settings.game.networkEnvironment, eloScore, eloSearchRange, selectedWorld, selectedType, selectedMatchType, _HandleSessionsFound), true);
    }

    public override void CreateMatch(string gameName, string world, string type, string matchType, int eloScore, bool privateMatch)
    {
        _Log("Creating match...");

        inPrivateSession = privateMatch;
        // A failed create calls _HandleUnnecessaryCommandFailed, which reopens the session and
        // reports a disconnect.
        _commandQueue.AddCommand(new SteamMatchingCreateSessionCommand(12, Settings.game.networkEnvironment, world, type, matchType, eloScore, privateMatch, _HandleSessionCreated, _HandleUnnecessaryCommandFailed), false);
    }

    public override void Join(AbstractMatchData matchData)
    {
        // Only SteamMatchData is accepted; any other match data type makes this cast throw
        // InvalidCastException.
        SteamMatchData steamMatchData = (SteamMatchData)matchData;
        _LogLobby(steamMatchData.lobbyID, "Joining lobby " + steamMatchData.lobbyID + ":");

        _commandQueue.AddCommand(new SteamMatchingJoinSessionCommand(steamMatchData.lobbyID, _HandleSessionJoined, _HandleSessionJoinFailed), false);
    }

    public override void Disconnect()
    {
        _openToNewPlayers = true;

        _CleanupSteamTunnels();

        // Pending commands are dropped first, so the leave follows the command now running. Both
        // its result and its error go to _HandleSessionLeft, so the lobby is recorded as left
        // either way.
        _commandQueue.ClearFutureCommands();
        _commandQueue.AddCommand(new SteamMatchingLeaveSessionCommand(_currentLobbyID, _HandleSessionLeft, _HandleSessionLeft), true);
    }

    public override void Invite()
    {
        _commandQueue.AddCommand(new SteamMatchingInviteFriendsCommand(_currentLobbyID, null, null), true);
    }

    public override void InviteIds(string[] inviteIds, string message)
    {
        Invite();
    }

    public override void JoinInvitedSession()
    {
        _commandQueue.AddCommand(new SteamMatchingJoinSessionCommand(MonoBehaviourSingleton<SteamInviteManager>.instance.currentLobbyId, _HandleSessionJoined, _HandleSessionJoinFailed), false);
    }

    public void Update()
    {
        _commandQueue.Update();
        SteamNetworkTransportTunnel.Update();
    }

    public override void StartHostMigration()
    {
        _CleanupSteamTunnels();

        // The first peer not flagged as host becomes the new host. Its address holds the Steam ID
        // written by _HandlePreSendPeerInfo, which is why it converts to a CSteamID.
        PeerInfoMessage newHost = null;
        foreach (var peer in _netConnectionManager.peers)
        {
            if (!peer.isHost)
            {
                newHost = peer;
                break;
            }
        }

        _currentLobbyOwner = new CSteamID(Convert.ToUInt64(newHost.address));
        _Log("New host selected! " + newHost);

        if (newHost.isYou)
        {
            _netConnectionManager.StartMigratedHost();
            _HandleLobbyUpdated();  // This is technically not true, but we need ALL the tunnels to open before reconnecting clients
        }
        else
        {
            // The new host opens server-side tunnels in _HandleLobbyUpdated. This side opens a
            // client tunnel to it and reconnects through the tunnel's local port.
            var stt = new SteamNetworkTransportTunnel(_currentLobbyOwner, false, _netConnectionManager.hostTopology, _netConnectionManager.serverPort);
            _netConnectionManager.ConnectMigrated("127.0.0.1", SteamNetworkTransportTunnel.port);
        }
    }

    public override void SetNetConnectionManager(NetConnectionManager netConnectionManager)
    {
        base.SetNetConnectionManager(netConnectionManager);

        // Subscribed here and removed in Cleanup, so outgoing peer info carries Steam IDs.
        _netConnectionManager.preSendPeerInfo += _HandlePreSendPeerInfo;
    }

    private void _Log(string message)
    {
        Debug.Log(message);
    }

    /// <summary>
    /// Builds one log entry that lists the members, tagged [SELF] and [OWNER], and every lobby key
    /// and value, each read with a 1024-character buffer.
    /// </summary>
    private void _LogLobby(CSteamID lobbySteamId, string header = null)
    {
        string log = string.Empty;
        if (!string.IsNullOrEmpty(header))
        {
            log += header + "\n";
        }

        log += "Members:\n";
        CSteamID lobbyOwner = SteamMatchmaking.GetLobbyOwner(lobbySteamId);
        CSteamID selfSteamId = SteamUser.GetSteamID();
        for (int i = 0, n = SteamMatchmaking.GetNumLobbyMembers(_currentLobbyID); i < n; i++)
        {
            CSteamID steamId = SteamMatchmaking.GetLobbyMemberByIndex(_currentLobbyID, i);
            log += "\t" + SteamFriends.GetFriendPersonaName(steamId) + " (" + steamId + ")";
            if (steamId == selfSteamId)
            {
                log += " [SELF]";
            }
            if (steamId == lobbyOwner)
            {
                log += " [OWNER]";
            }
            log += "\n";
        }

        log += "Attributes:\n";
        for (int i = 0, n = SteamMatchmaking.GetLobbyDataCount(_currentLobbyID); i < n; i++)
        {
            string key, value;
            SteamMatchmaking.GetLobbyDataByIndex(_currentLobbyID, i, out key, 1024, out value, 1024);
            log += "\t" + key + ": " + value + "\n";
        }

        _Log(log);
    }

    private void _AddLobbyToLeftLobbies(ulong lobbyId)
    {
        // An ID of 0 is never stored. The debug setting allowLeftSessionsRejoin turns the list
        // off, so left lobbies can be found again.
        if (lobbyId != 0 && !Settings.debug.allowLeftSessionsRejoin)
        {
            _leftLobbyIDs.Add(lobbyId);
        }
    }

    private string _MapErrorCode(EChatRoomEnterResponse response)
    {
        // Only a full lobby maps to ROOM_FULL; every other response gives a null reason.
        switch (response)
        {
            case (EChatRoomEnterResponse.k_EChatRoomEnterResponseFull):
                return ROOM_FULL;
        }

        return null; // Unexpected code
    }

    /// <summary>
    /// Reached through the queue's error callback. It drops pending commands, queues a leave of the
    /// current lobby and reports the error.
    /// </summary>
    private void _HandleCommandFailed(object data)
    {
        Debug.Log("Command failed!");
        OnScreenLog.Add("Command failed!");
        _commandQueue.ClearFutureCommands();
        _commandQueue.AddCommand(new SteamMatchingLeaveSessionCommand(_currentLobbyID, _HandleSessionLeft, _HandleSessionLeft), true);
        _OnError();
    }

    private void _HandleSessionsFound(object data)
    {
        // The data is the lobby count from SteamMatchingFindSessionsCommand; the lobbies
        // themselves are read by index from Steam's latest lobby list.
        uint numLobbies = (uint)data;
        _Log("Found " + numLobbies + " sessions");
        if (numLobbies == 0)
        {
            _OnNoMatchFound();
        }
        else
        {
            CSteamID lobbyID = new CSteamID();
            // The first lobby that passes the check wins. With three results where the first was
            // left before and the second is the current lobby, the third is joined; if all fail,
            // no match is reported.
            for (int i = 0; i < numLobbies; i++)
            {
                lobbyID = SteamMatchmaking.GetLobbyByIndex(i);

                // Ignore lobby if we've been in it before (it's probably ours un-updated) or it's our own lobby
                if (!_leftLobbyIDs.Contains(lobbyID.m_SteamID) && _currentLobbyID.m_SteamID != lobbyID.m_SteamID)
                {
                    _OnMatchFound(new SteamMatchData(lobbyID));
                    return;
                }
            }

            _OnNoMatchFound();
        }
    }

    private void _HandleSessionJoined(object data)
    {
        // The result of SteamMatchingJoinSessionCommand is the joined lobby's CSteamID.
        _currentLobbyID = (CSteamID)data;

        bool inGame = SteamMatchmaking.GetLobbyData(_currentLobbyID, SteamMatchingFilters.IN_GAME) == SteamMatchingFilters.VALUE_TRUE;
        if (inGame) // New game started while finding a match!
        {
            _OnJoinFailed(GAME_STARTED);
            _OnDisconnect();
            return;
        }

        inPrivateSession = SteamMatchmaking.GetLobbyData(_currentLobbyID, SteamMatchingFilters.PRIVATE) == SteamMatchingFilters.VALUE_TRUE;

        // Joining a lobby this client owns is treated as a disconnect.
        _currentLobbyOwner = SteamMatchmaking.GetLobbyOwner(_currentLobbyID);
        if (_currentLobbyOwner == SteamUser.GetSteamID()) // Sanity checking
        {
            _OnDisconnect();
            return;
        }

        // Convert.ToInt32 returns 0 for a null value and throws FormatException for text that is
        // not a number.
        eloScore = Convert.ToInt32(SteamMatchmaking.GetLobbyData(_currentLobbyID, SteamMatchingFilters.ELO_SCORE));

        _LogLobby(_currentLobbyID, "Joined lobby " + _currentLobbyID + " eloScore: " + eloScore);

        var stt = new SteamNetworkTransportTunnel(_currentLobbyOwner, false, _netConnectionManager.hostTopology, _netConnectionManager.serverPort);
        _netConnectionManager.Connect("127.0.0.1", SteamNetworkTransportTunnel.port);

        _OnJoin();
    }

    private void _HandleSessionJoinFailed(object data)
    {
        // A LobbyEnter_t payload identifies the refused lobby, which is recorded so that later
        // searches skip it, and carries the response code used for the reason. Any other payload
        // gives a null reason.
        if (data != null && data is LobbyEnter_t)
        {
            LobbyEnter_t lobbyEntered = (LobbyEnter_t)data;
            _AddLobbyToLeftLobbies(lobbyEntered.m_ulSteamIDLobby);
            _OnJoinFailed(_MapErrorCode((EChatRoomEnterResponse)lobbyEntered.m_EChatRoomEnterResponse));

        }
        else
        {
            _OnJoinFailed(null);
        }

        _OnDisconnect();
    }

    private void _HandleLobbyChatUpdated(LobbyChatUpdate_t chatUpdate)
    {
        _HandleLobbyUpdated();
    }

    private void _HandleLobbyDataUpdated(LobbyDataUpdate_t dataUpdate)
    {
        _HandleLobbyUpdated();
    }

    /// <summary>
    /// Both lobby callbacks land here. It refreshes the open flag and the member list, then brings
    /// the tunnels in line with the members.
    /// </summary>
    private void _HandleLobbyUpdated()
    {
        _LogLobby(_currentLobbyID, "Lobby " + _currentLobbyID + " updated:");

        string leftRaw = SteamMatchmaking.GetLobbyData(_currentLobbyID, SteamMatchingFilters.IN_GAME);
        // The session is open only when IN_GAME is exactly FALSE; a missing or other value closes
        // it.
        _openToNewPlayers = leftRaw == SteamMatchingFilters.VALUE_FALSE;

        _currentLobbyMembers.Clear();
        for (int i = 0, n = SteamMatchmaking.GetNumLobbyMembers(_currentLobbyID); i < n; i++)
        {
            CSteamID steamId = SteamMatchmaking.GetLobbyMemberByIndex(_currentLobbyID, i);
            _currentLobbyMembers.Add(steamId);
        }

        if (NetworkServer.active)
        {
            // Iterating a copy of the keys lets Cleanup alter allTunnels without breaking the
            // enumeration.
            List<CSteamID> tunneledMembers = new List<CSteamID>(SteamNetworkTransportTunnel.allTunnels.Keys);

            // Clean up any tunnels for members who are no longer in the lobby
            foreach (var tunneledMember in tunneledMembers)
            {
                if (!_currentLobbyMembers.Contains(tunneledMember))
                {
                    SteamNetworkTransportTunnel.allTunnels[tunneledMember].Cleanup();
                }
            }

            // Create tunnels for any new members
            foreach (var member in _currentLobbyMembers)
            {
                if (member == SteamUser.GetSteamID())
                {
                    continue;
                }

                // Opens server-side tunnels for members not yet in allTunnels. The constructed
                // tunnel is not kept here, and the ContainsKey check stops repeat updates from
                // opening a second one.
                if (!SteamNetworkTransportTunnel.allTunnels.ContainsKey(member))
                {
                    new SteamNetworkTransportTunnel(member, true, _netConnectionManager.hostTopology, _netConnectionManager.serverPort);
                }
            }
        }
        else if (!_currentLobbyMembers.Contains(_currentLobbyOwner))
        {
            // On a client, losing the owner from the member list drops every tunnel.
            SteamNetworkTransportTunnel.CleanupTunnels();
        }
    }

    private void _HandleSteamServersConnected(SteamServersConnected_t steamServersConnected)
    {
        _connected = true;
    }

    /// <summary>
    /// Losing the Steam servers, or failing to reach them below, marks the connection unavailable
    /// and reports an error.
    /// </summary>
    private void _HandleSteamServersDisconnected(SteamServersDisconnected_t steamServersDisconnected)
    {
        _connected = false;
        _OnError();
    }

    private void _HandleSteamServerConnectFailure(SteamServerConnectFailure_t steamServerConnectFailure)
    {
        _connected = false;
        _OnError();
    }

    private void _HandleSessionCreated(object data)
    {
        _openToNewPlayers = true;

        _leftLobbyIDs.Clear();
        // The lobby ID arrives as a ulong from SteamMatchingCreateSessionCommand; creating a new
        // lobby clears the left list just above.
        ulong lobbyID = (ulong)data;
        _currentLobbyID = new CSteamID(lobbyID);

        // Reads back the ELO score that the create command wrote to the lobby.
        eloScore = Convert.ToInt32(SteamMatchmaking.GetLobbyData(_currentLobbyID, SteamMatchingFilters.ELO_SCORE));

        _Log("Lobby " + _currentLobbyID + " created! eloscore: " + eloScore);

        _netConnectionManager.StartHost();

        _OnCreate();
    }

    /// <summary>
    /// Used for both the result and the error of the leave command. It records the lobby as left
    /// and resets the current ID.
    /// </summary>
    private void _HandleSessionLeft(object obj)
    {
        _AddLobbyToLeftLobbies(_currentLobbyID.m_SteamID);
        _currentLobbyID = new CSteamID();
    }

    /// <summary>
    /// A failed create reopens the session and reports a disconnect instead of taking the general
    /// failure path.
    /// </summary>
    private void _HandleUnnecessaryCommandFailed(object data)
    {
        _openToNewPlayers = true;
        _OnDisconnect();
    }

    /// <summary>
    /// Peer 0 is the host and gets this client's Steam ID; peer i gets orderedSteamIds[i - 1]. With
    /// peers host, A and B and ordered IDs idA and idB, the addresses become self, idA and idB.
    /// Peers past the end of the list keep their address.
    /// </summary>
    private void _HandlePreSendPeerInfo(PeerInfoMessage[] newPeers)
    {
        for (int i = 0; i < newPeers.Length; i++)
        {
            PeerInfoMessage peer = newPeers[i];
            if (i == 0) // Host steam id
            {
                peer.address = SteamUser.GetSteamID().m_SteamID.ToString();
            }
            else if(i <= SteamNetworkTransportTunnel.orderedSteamIds.Count) 
            {
                peer.address = SteamNetworkTransportTunnel.orderedSteamIds[i - 1].m_SteamID.ToString();
            }
        }
    }

    protected override void _SetOpenToNewPlayers(bool openToNewPlayers)
    {
        // Only the host changes the lobby, and only when the value changes. IN_GAME is set to the
        // opposite value, so opening writes FALSE, which the search filter requires.
        if (NetworkServer.active && _openToNewPlayers != openToNewPlayers)
        {
            _openToNewPlayers = openToNewPlayers;
            _commandQueue.AddCommand(new SteamMatchingSetLobbyInGameCommand(_currentLobbyID, !openToNewPlayers, null, null), true);
        }
    }

    protected override bool _GetConnectionAvailable()
    {
        return _connected;
    }

    protected override string _GetSessionId()
    {
        // The session ID is the lobby's 64-bit Steam ID as a decimal string.
        return _currentLobbyID.m_SteamID.ToString();
    }
}
