using Steamworks;
using Xunit;

/// <summary>
/// Online services on the Steam stand-in: leaderboards.
/// </summary>
public class OnlineTests
{
    private static IUser _SignIn()
    {
        Stubs.Engine.Reset();
        Stubs.NetReset.Reset();
        Singleton<SaveDataManager>.instance.Init();
        new InitRemoteSettingsCommand().Execute();
        UserManager.instance.SetImplementation(new PCUserManager());
        UserManager.instance.Init();
        new InitCurrentUserSaveData().Execute();
        return UserManager.instance.currentUser;
    }

    private static void _Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Stubs.Engine.Tick(1f / 60f);
        }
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
        _Frames(5);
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
        _Frames(5);
        Assert.Null(saved);
        Assert.Single(shown);
        Assert.Equal(120, shown[0].score);
        Assert.Equal(1, shown[0].rank);
        Assert.Equal(SteamFriends.GetPersonaName(), shown[0].name);
    }
}
