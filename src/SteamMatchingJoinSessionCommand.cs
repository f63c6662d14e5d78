/*
 * Joins a Steam lobby asynchronously. _Execute starts SteamMatchmaking.JoinLobby and binds the
 * returned call handle to a CallResult, whose callback finishes the command. On success it passes
 * the entered lobby's CSteamID. An I/O failure or any enter response other than success reports
 * FAILED with the raw LobbyEnter_t.
 */
using UnityEngine;
using Steamworks;
using Debug = UnityEngine.Debug;

public class SteamMatchingJoinSessionCommand : AbstractSteamMatchingCommand
{
    private CSteamID _lobbyID;
    public SteamMatchingJoinSessionCommand( CSteamID lobbyID, System.Action<object> resultCallbackIn, System.Action<object> errorCallbackIn ) : base( resultCallbackIn, errorCallbackIn )
    {
        _lobbyID = lobbyID;
    }

    /// <summary>
    /// Held in a field so the pending call result stays referenced until Steam calls back.
    /// </summary>
    private CallResult<LobbyEnter_t> _lobbyEntered;

    protected override void _Execute()
    {
        _lobbyEntered = CallResult<LobbyEnter_t>.Create( _HandleLobbyEntered );

        var a = SteamMatchmaking.JoinLobby( _lobbyID );
        _lobbyEntered.Set( a );
    }

    private void _HandleLobbyEntered( LobbyEnter_t param, bool ioFailure )
    {
        // Both the transport flag and the enter response must be checked, since a completed call
        // can still carry a refusal.
        if( ioFailure || param.m_EChatRoomEnterResponse != (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess )
        {
            _CommandDone( FAILED, param );
            return;
        }

        _CommandDone( SUCCESS, new CSteamID( param.m_ulSteamIDLobby ) );
    }
}
