/*
 * Leaves the given lobby and reports SUCCESS straight away. SteamMatchmaking.LeaveLobby returns
 * nothing, so this command has no failure path.
 */
using UnityEngine;
using Steamworks;

public class SteamMatchingLeaveSessionCommand : AbstractSteamMatchingCommand
{
    private CSteamID _lobbyID;
    public SteamMatchingLeaveSessionCommand( CSteamID lobbyID, System.Action<object> resultCallbackIn = null, System.Action<object> errorCallbackIn = null ) : base( resultCallbackIn, errorCallbackIn )
    {
        _lobbyID = lobbyID;
    }

    protected override void _Execute()
    {
        SteamMatchmaking.LeaveLobby( _lobbyID );
        _CommandDone( SUCCESS, null );
    }
}
