using Steamworks;
using UnityEngine.Networking;
using Xunit;

/// <summary>
/// Online services on the Steam and UNet stand-ins: leaderboards and the lobby.
/// </summary>
public class OnlineTests
{
    private static IUser _SignIn()
    {
        Fresh.World();
        Singleton<SaveDataManager>.instance.Init();
        new InitRemoteSettingsCommand().Execute();
        UserManager.instance.SetImplementation(new PCUserManager());
        UserManager.instance.Init();
        new InitCurrentUserSaveData().Execute();
        return UserManager.instance.currentUser;
    }

    [Fact]
    public void ScoreUploadedWithKeepBestKeepsTheBetterOneAndShowsOnTheBoard()
    {
        IUser user = _SignIn();
        string id = Singleton<LeaderboardId>.instance.ENDLESS_SURVIVAL_WEEKLY;
        ILeaderboardEntry saved = null;
        SteamLeaderboard firstRun = new SteamLeaderboard(id, 0, true);
        firstRun.scoreSaved += entry => saved = entry;
        firstRun.RegisterScore(user, 120);
        Fresh.Frames(5);
        Assert.Equal(120, saved.score);
        Assert.Equal(SteamFriends.GetPersonaName(), saved.name);

        // A later run that kept no local score uploads a worse one: the board keeps the better.
        saved = null;
        SteamLeaderboard secondRun = new SteamLeaderboard(id, 0, true);
        secondRun.scoreSaved += entry => saved = entry;
        ILeaderboardEntry[] shown = null;
        secondRun.globalScoresLoaded += entries => shown = entries;
        secondRun.RegisterScore(user, 80);
        secondRun.GetScores(user, 10, LeaderboardType.GLOBAL);
        Fresh.Frames(5);
        Assert.Null(saved);
        Assert.Single(shown);
        Assert.Equal(120, shown[0].score);
        Assert.Equal(1, shown[0].rank);
        Assert.Equal(SteamFriends.GetPersonaName(), shown[0].name);
    }

    [Fact]
    public void LobbySearchThatFindsNoneCreatesAndHostsALobby()
    {
        _SignIn();
        new InitResourcesCommand().Execute();
        NetManager net = MonoBehaviourSingleton<NetManager>.instance;
        bool connected = false;
        net.connect += () => connected = true;
        FindMatchCommand search = new FindMatchCommand(true, 1, "LWS", "EASY", "QUICK_MATCH", 1000, false, false, null,
            data => net.CreateMatch(1, "Lobby", "LWS", "EASY", "QUICK_MATCH", 1000, false));
        search.Execute();
        Fresh.Frames(10);
        Assert.True(connected);
        Assert.True(NetworkServer.active);
        Assert.True(net.connected);
        Assert.True(net.openToNewPlayers);
        SteamMatchmaking.RequestLobbyList();
        Assert.Equal(SteamUser.GetSteamID(), SteamMatchmaking.GetLobbyOwner(SteamMatchmaking.GetLobbyByIndex(0)));
    }
}
