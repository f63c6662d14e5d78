/*
 * Asks Steam for lobbies that match this client's app version, environment, world, type, match
 * type and optional ELO window, limited to lobbies not yet in a game. It fails at once if no world
 * or type is given. When Steam answers, it passes on the number of matching lobbies, which the
 * caller then reads by index from Steam.
 */
using System;
using UnityEngine;
using Steamworks;

public class SteamMatchingFindSessionsCommand : AbstractSteamMatchingCommand
{
    private CallResult<LobbyMatchList_t> _lobbyListResult;

    private int _appVersion;
    private string _environment;
    private int _eloScore;
    private int _eloSearchRange;
    private string _targetWorld;
    private string _targetType;
    private string _targetMatchType;

    /// <summary>
    /// Only a result callback is accepted; the error callback passed to the base is always null.
    /// </summary>
    public SteamMatchingFindSessionsCommand(int appVersion, string environment, int eloScore, int eloSearchRange, string targetWorld, string targetType, string targetMatchType, Action<object> resultCallbackIn) : base(resultCallbackIn, null)
    {
        _appVersion = appVersion;
        _environment = environment;
        _eloScore = eloScore;
        _eloSearchRange = eloSearchRange;
        _targetWorld = targetWorld;
        _targetType = targetType;
        _targetMatchType = targetMatchType;
    }

    override protected void _Execute()
    {
        Debug.Log("Finding sessions...");

        if (_targetWorld == null)
        {
            Debug.LogError("_targetWorld is not set!");
            _CommandDone(FAILED);
            return;
        }

        if (_targetType == null)
        {
            Debug.LogError("_targetType is not set!");
            _CommandDone(FAILED);
            return;
        }

        // Steam applies the filters added before RequestLobbyList to that next request, so these
        // calls must come first.
        SteamMatchmaking.AddRequestLobbyListStringFilter(SteamMatchingFilters.APP_VERSION, _appVersion.ToString(), ELobbyComparison.k_ELobbyComparisonEqual);
        SteamMatchmaking.AddRequestLobbyListStringFilter(SteamMatchingFilters.ENVIRONMENT, _environment, ELobbyComparison.k_ELobbyComparisonEqual);
        SteamMatchmaking.AddRequestLobbyListStringFilter(SteamMatchingFilters.IN_GAME, SteamMatchingFilters.VALUE_FALSE, ELobbyComparison.k_ELobbyComparisonEqual);

        // The value ANY skips the world or type filter, unlike null, which fails the command
        // above.
        if (_targetWorld != "ANY")
        {
            SteamMatchmaking.AddRequestLobbyListStringFilter(SteamMatchingFilters.WORLD, _targetWorld, ELobbyComparison.k_ELobbyComparisonEqual);
        }
        if (_targetType != "ANY")
        {
            SteamMatchmaking.AddRequestLobbyListStringFilter(SteamMatchingFilters.TYPE, _targetType, ELobbyComparison.k_ELobbyComparisonEqual);
        }

        SteamMatchmaking.AddRequestLobbyListStringFilter(SteamMatchingFilters.MATCH_TYPE, _targetMatchType, ELobbyComparison.k_ELobbyComparisonEqual);

        if (_eloSearchRange > 0)
        {
            // The window stays 2 * range wide and shifts up when clamped at 0. A score of 1000
            // with range 200 gives 800 to 1200, but a score of 100 with range 300 gives 0 to 600.
            int lowestScore = Mathf.Max(0, _eloScore - _eloSearchRange);                      
            int highestScore = lowestScore + (2 * _eloSearchRange);
            SteamMatchmaking.AddRequestLobbyListNumericalFilter(SteamMatchingFilters.ELO_SCORE, lowestScore, ELobbyComparison.k_ELobbyComparisonEqualToOrGreaterThan);
            SteamMatchmaking.AddRequestLobbyListNumericalFilter(SteamMatchingFilters.ELO_SCORE, highestScore, ELobbyComparison.k_ELobbyComparisonEqualToOrLessThan);

            Debug.Log("Filtering on elo scores between " + lowestScore + " and " + highestScore + " ...");
        }

        _lobbyListResult = CallResult<LobbyMatchList_t>.Create(_HandleLobbyListResult);
        SteamAPICall_t lobbyList = SteamMatchmaking.RequestLobbyList();
        _lobbyListResult.Set(lobbyList);
    }

    /// <summary>
    /// Success passes m_nLobbiesMatching as a uint; an I/O failure fails the command with 0.
    /// </summary>
    private void _HandleLobbyListResult(LobbyMatchList_t param, bool ioFailure)
    {
        if (!ioFailure)
        {
            _CommandDone(SUCCESS, param.m_nLobbiesMatching);
        }
        else
        {
            _CommandDone(FAILED, 0);
        }
    }
}
