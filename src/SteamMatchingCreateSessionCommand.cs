/*
 * Creates a Steam lobby, public or private and limited to four members, and once Steam confirms
 * it, writes the attributes other clients search on. Success passes the lobby ID as a ulong to the
 * result callback. An I/O failure, or any result besides OK or AdministratorOK, ends the command
 * as failed.
 */
using System;
using Steamworks;

public class SteamMatchingCreateSessionCommand : AbstractSteamMatchingCommand
{
    private const int _MAX_LOBBY_MEMBERS = 4;

    /// <summary>
    /// Held in a field so that the call result lives until Steam answers.
    /// </summary>
    private CallResult<LobbyCreated_t> _lobbyCreated;
    private int _appVersion;
    private string _environment;
    private string _world;
    private string _type;
    private string _matchType;
    private int _eloScore;
    private bool _privateMatch;

    public SteamMatchingCreateSessionCommand(int appVersion, string environment, string world, string type, string matchType, int eloScore, bool privateMatch = false, Action<object> resultCallbackIn = null, Action<object> errorCallbackIn = null) : base(resultCallbackIn, errorCallbackIn)
    {
        _appVersion = appVersion;
        _environment = environment;
        _world = world;
        _type = type;
        _matchType = matchType;
        _eloScore = eloScore;
        _privateMatch = privateMatch;
    }

    override protected void _Execute()
    {
        _lobbyCreated = CallResult<LobbyCreated_t>.Create(_HandleLobbyCreated);
        // A private lobby is also flagged PRIVATE below, which joiners read to set
        // inPrivateSession.
        ELobbyType lobbyType = _privateMatch ? ELobbyType.k_ELobbyTypePrivate : ELobbyType.k_ELobbyTypePublic;
        SteamAPICall_t lobbyCreatedSteamAPICall = SteamMatchmaking.CreateLobby(lobbyType, _MAX_LOBBY_MEMBERS);
        _lobbyCreated.Set(lobbyCreatedSteamAPICall);
    }

    private void _HandleLobbyCreated(LobbyCreated_t param, bool ioFailure)
    {
        if (ioFailure || (param.m_eResult != EResult.k_EResultOK && param.m_eResult != EResult.k_EResultAdministratorOK))
        {
            _CommandDone(FAILED);
        }
        else
        {
            var lobbySteamId = new CSteamID(param.m_ulSteamIDLobby);

            // These keys match the SteamMatchingFindSessionsCommand filters. IN_GAME starts as
            // FALSE so the lobby shows up in searches.
            SteamMatchmaking.SetLobbyData(lobbySteamId, SteamMatchingFilters.APP_VERSION, _appVersion.ToString());
            SteamMatchmaking.SetLobbyData(lobbySteamId, SteamMatchingFilters.ENVIRONMENT, _environment);
            SteamMatchmaking.SetLobbyData(lobbySteamId, SteamMatchingFilters.IN_GAME, SteamMatchingFilters.VALUE_FALSE);
            SteamMatchmaking.SetLobbyData(lobbySteamId, SteamMatchingFilters.PRIVATE, _privateMatch ? SteamMatchingFilters.VALUE_TRUE : SteamMatchingFilters.VALUE_FALSE);
            SteamMatchmaking.SetLobbyData(lobbySteamId, SteamMatchingFilters.WORLD, _world);
            SteamMatchmaking.SetLobbyData(lobbySteamId, SteamMatchingFilters.TYPE, _type);
            SteamMatchmaking.SetLobbyData(lobbySteamId, SteamMatchingFilters.MATCH_TYPE, _matchType);
            SteamMatchmaking.SetLobbyData(lobbySteamId, SteamMatchingFilters.ELO_SCORE, _eloScore.ToString());

            // _HandleSessionCreated casts this payload back to ulong.
            _CommandDone(SUCCESS, param.m_ulSteamIDLobby);
        }
    }
}
