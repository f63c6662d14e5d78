/*
 * Carries the Steam lobby ID that SteamMatchMaker.Join reads to enter a lobby.
 */
using UnityEngine;
using Steamworks;

public class SteamMatchData : AbstractMatchData
{
    public SteamMatchData(CSteamID lobbyIDIn)
    {
        lobbyID = lobbyIDIn;
    }

    public CSteamID lobbyID
    {
        get;
        private set;
    }
}
