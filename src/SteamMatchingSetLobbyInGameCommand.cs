/*
 * Writes the lobby's IN_GAME data key as the text TRUE or FALSE. It reports SUCCESS or FAILED
 * based on SetLobbyData's boolean return.
 */
using Steamworks;

public class SteamMatchingSetLobbyInGameCommand : AbstractSteamMatchingCommand
{
    private CSteamID _lobbyID;
    private bool _inGame;
    public SteamMatchingSetLobbyInGameCommand( CSteamID lobbyID, bool inGame, System.Action<object> resultCallbackIn = null, System.Action<object> errorCallbackIn = null ) : base( resultCallbackIn, errorCallbackIn )
    {
        _lobbyID = lobbyID;
        _inGame = inGame;
    }

    protected override void _Execute()
    {
        // Lobby data values are strings, so the bool is sent as uppercase text. Readers must
        // compare against these exact strings.
        var inGameVal = _inGame ? "TRUE" : "FALSE";
        if( SteamMatchmaking.SetLobbyData( _lobbyID, "IN_GAME", inGameVal ) )
            _CommandDone( SUCCESS, null );
        else
            _CommandDone( FAILED, null );
    }
}
