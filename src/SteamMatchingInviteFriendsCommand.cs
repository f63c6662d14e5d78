/*
 * Opens the Steam overlay invite dialog for the given lobby and reports SUCCESS at once with no
 * data. The result does not show whether anyone was actually invited.
 */
using UnityEngine;
using Steamworks;

public class SteamMatchingInviteFriendsCommand : AbstractSteamMatchingCommand
{
    private string _sessionName;
    private CSteamID _lobbyId;
    public SteamMatchingInviteFriendsCommand( CSteamID lobbyId, System.Action<object> resultCallbackIn = null, System.Action<object> errorCallbackIn = null ) : base( resultCallbackIn, errorCallbackIn )
    {
        _lobbyId = lobbyId;
    }

    protected override void _Execute()
    {
        // Needs a valid lobby id.
        SteamFriends.ActivateGameOverlayInviteDialog( _lobbyId );
        _CommandDone( SUCCESS, null );
    }
}
