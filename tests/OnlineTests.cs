using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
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

    /// <summary>A second player joins on the host with its own input (its choices set as its lobby would).</summary>
    private static NetPlayer _AddSecondPlayer(GameSetupData setup, NetManager net)
    {
        setup.inputs = new[] { setup.inputs[0], "CONTROLLER_1" };
        ClientScene.AddPlayer(net.networkClient.connection, 1);
        Fresh.Frames(2);
        NetPlayer joined = NetPlayer.players[1];
        joined.id = "CONTROLLER_1";
        joined.wizardId = 1;
        joined.brickPackId = "_DEFAULT_PACK";
        joined.eloScore = NetPlayer.players[0].eloScore;
        joined.status = NetPlayer.ReadyStatus.Waiting;
        return joined;
    }

    [Fact]
    public void AnEndlessRunsScoreIsUploadedWithKeepBestAndTheLeaderboardScreenListsIt()
    {
        Fresh.World();
        List<string> states = Fresh.Start();
        IUser user = MonoBehaviourSingleton<UserManager>.instance.currentUser;
        string weekly = Singleton<LeaderboardId>.instance.ENDLESS_RACE_WEEKLY;

        // This week's board already holds the user's 120 from another machine; the endless race's
        // end (ModeTests) registers its 32 on each board of its group: KeepBest keeps the 120.
        SteamManager.Instance.AddCommand(new SteamRegisterScoreCommand(weekly, 120), false);
        foreach (Leaderboard leaderboard in Singleton<LeaderboardManager>.instance.GetLeaderboardsGroup("LB_R"))
        {
            leaderboard.RegisterScore(user, 32);
        }
        Fresh.Frames(10);

        // start, main menu: single player, character, brick pack, leaderboard (the endless race, weekly)
        foreach (string key in new[] { "Return", "DownArrow", "Return", "Return", "Return", "DownArrow", "Return" })
        {
            Stubs.Engine.PressKey(key);
            Fresh.Frames(90);
        }
        Assert.Equal("LEADERBOARD", states[states.Count - 1]);
        GameObject rows = GameObject.Find("Container/Leaderboard/EntryContainer");
        Assert.Equal(1, rows.transform.childCount);
        GameObject row = rows.transform.GetChild(0).gameObject;
        System.Func<string, string> label = name => WBTools.FindChildByName(row, name).GetComponent<TMPro.TextMeshProUGUI>().text;
        Assert.Equal(SteamFriends.GetPersonaName(), label("Name"));
        Assert.Equal("120", label("Score"));
        Assert.Equal("", label("Rank"));
        Assert.True(WBTools.FindChildByName(row, "Rank/Rank01").activeSelf);
        Assert.False(WBTools.FindChildByName(row, "Rank/Rank02").activeSelf);
    }

    [Fact]
    public void AnEndlessRunsBestIsStillOnItsLeaderboardAfterARestart()
    {
        Fresh.World();
        Fresh.Start();
        // An endless survival run ends with 54 on its boards.
        foreach (Leaderboard leaderboard in Singleton<LeaderboardManager>.instance.GetLeaderboardsGroup("LB_S"))
        {
            leaderboard.RegisterScore(MonoBehaviourSingleton<UserManager>.instance.currentUser, 54);
        }
        Fresh.Frames(10);

        // A restart: the start's prewarm finds the user's entry on each board and keeps its best.
        Fresh.World();
        Fresh.Start();
        foreach (Leaderboard leaderboard in Singleton<LeaderboardManager>.instance.GetLeaderboardsGroup("LB_S"))
        {
            Assert.Equal(54f, leaderboard.score);
        }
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

    [Fact]
    public void ASearchCleanedUpJoinsNoLaterMatchOnlyTheNewSearchDoes()
    {
        _SignIn();
        new InitResourcesCommand().Execute();
        var joins = new List<string>();
        // A background search finds no lobby and waits; the player leaves the lobby, which cleans it up.
        FindMatchCommand left = new FindMatchCommand(true, 1, "LWS", "EASY", "QUICK_MATCH", 1000, false, true, data => joins.Add("left"));
        left.Execute();
        Fresh.Frames(10);
        left.Cleanup();

        // Another player's lobby opens, and the player's next search finds it: one join.
        new SteamMatchingCreateSessionCommand(12, Settings.game.networkEnvironment, "LWS", "EASY", "QUICK_MATCH", 1000).Execute();
        Fresh.Frames(10);
        new FindMatchCommand(true, 1, "LWS", "EASY", "QUICK_MATCH", 1000, false, true, data => joins.Add("search")).Execute();
        Fresh.Frames(10);
        Assert.Equal(new[] { "search" }, joins);
    }

    [Fact]
    public void OnlineFromTheMainMenuHostsALobbyThatCountsDownOnceASecondPlayerJoinsAndStartsTheGame()
    {
        Fresh.World();
        GameSetupData setup = null;
        Singleton<StateManager>.instance.stateChanged += (state, previous, data) => setup = data as GameSetupData ?? setup;
        List<string> states = Fresh.Start();
        // start, main menu: online, character, brick pack, cup
        foreach (string key in new[] { "Return", "RightArrow", "Return", "Return", "Return", "Return" })
        {
            Stubs.Engine.PressKey(key);
            Fresh.Frames(90);
        }
        NetManager net = MonoBehaviourSingleton<NetManager>.instance;

        // No lobby found: this one hosts, its player object carries its NetPlayer script and waits.
        // Alone, the host's lobby times out (60 to 120s) without a countdown: it stays open.
        Fresh.Frames(60 * 125);
        Assert.Equal(new[] { "START", "MAIN_MENU", "ONLINE_PLAYER_SELECT", "ONLINE_LOBBY" }, states);
        Assert.True(NetworkServer.active);
        NetPlayer host = Assert.Single(NetPlayer.players);
        Assert.True(host.isLocalPlayer);
        Assert.Equal("KEYBOARD", host.id);
        Assert.Equal(NetPlayer.ReadyStatus.Waiting, host.status);
        Assert.True(net.openToNewPlayers);

        // A second player joins on the host with its own input (its choices set as its lobby would):
        // a 60s countdown starts, the lobby locks at 3s and then the game starts.
        _AddSecondPlayer(setup, net);
        var bricks = new Dictionary<string, GameObject>();
        var spawnHeights = new Dictionary<string, float>();
        foreach (NetPlayer player in NetPlayer.players)
        {
            player.objectSpawn += (owner, go, resourceName) =>
            {
                if (resourceName.StartsWith("BRICK_") && !bricks.ContainsKey(owner.id))
                {
                    bricks[owner.id] = go;
                    spawnHeights[owner.id] = go.transform.position.y;
                }
            };
        }
        Fresh.Frames(60);
        Assert.Equal("59", GameObject.Find("UI Root/Container/TimerLabel/On/Label").GetComponent<TMPro.TextMeshProUGUI>().text);
        Fresh.Frames(60 * 57);
        Assert.False(net.openToNewPlayers);
        Assert.Equal("ONLINE_LOBBY", states[states.Count - 1]);
        Fresh.Frames(60 * 3);
        Assert.Equal("GAME", states[states.Count - 1]);

        // Each player's board plays: after the intro a brick spawned over the network falls on it.
        Fresh.Frames(60 * 8);
        foreach (string id in new[] { "KEYBOARD", "CONTROLLER_1" })
        {
            Assert.Equal("GameWorld " + id, bricks[id].transform.parent.parent.name);
            Assert.True(bricks[id].transform.position.y < spawnHeights[id]);
        }
    }

    /// <summary>The seed makes the quick match draw a survival or a puzzle game.</summary>
    [Theory]
    [InlineData(1, "SURVIVAL_EASY")]
    [InlineData(7, "PUZZLE_NORMAL")]
    public void AnOnlineQuickMatchEndsWithItsResultEloAndExperienceAndGoesBackToTheLobby(int seed, string mode)
    {
        Fresh.World();
        Random.InitState(seed);
        GameSetupData setup = null;
        Singleton<StateManager>.instance.stateChanged += (state, previous, data) => setup = data as GameSetupData ?? setup;
        List<string> states = Fresh.Start();
        // start, main menu: online, character, brick pack, quick match
        foreach (string key in new[] { "Return", "RightArrow", "Return", "Return", "Return", "DownArrow", "Return" })
        {
            Stubs.Engine.PressKey(key);
            Fresh.Frames(90);
        }
        Assert.Equal(mode, setup.gameMode.id);
        NetManager net = MonoBehaviourSingleton<NetManager>.instance;
        NetPlayer host = NetPlayer.players[0];
        NetPlayer joined = _AddSecondPlayer(setup, net);
        // The user's Elo leaderboard outlives the test's restarts (the shared Steam folder).
        int elo = host.eloScore;
        Fresh.Frames(60 * 61 + 60 * 8);
        Assert.Equal("GAME", states[states.Count - 1]);

        // The keyboard player drops its bricks fast and pushes them off its base: it loses its lives,
        // or (the bricks are random) uses them all and holds through the countdown; in the puzzle the
        // idle player's board ends later, the winner's BASK after its WIN_REQUESTED. The host's states
        // at each board's end request then end both boards, the result popup opens, the winner's Elo
        // goes up as the loser's goes down, and the result shows the user's experience for its place.
        for (int i = 0; i < 60 * 8; i++)
        {
            Stubs.Engine.PressKey(i % 2 == 0 ? "LeftArrow" : "DownArrow");
            Fresh.Frames(1);
        }
        Fresh.Frames(60 * 40);
        var popups = new List<string>();
        foreach (Transform popup in GameObject.Find("Popup UI").transform)
        {
            popups.Add(popup.name);
        }
        Assert.Contains("LevelUpdatePopup(Clone)", popups);
        bool hostWon = host.eloScore > joined.eloScore;
        Assert.Equal(new[] { elo - 12, elo + 12 }, hostWon ? new[] { joined.eloScore, host.eloScore } : new[] { host.eloScore, joined.eloScore });
        Assert.Equal(hostWon ? 600 : 100, Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").experience);
        if (mode.StartsWith("PUZZLE"))
        {
            // The board with most bricks, placed first, is named winner: its bask shows the win message.
            System.Func<string, Transform> winMessage = id => GameObject.Find("GameWorld " + id).transform.Cast<Transform>().FirstOrDefault(child => child.name == "WinMessage(Clone)");
            Assert.NotNull(winMessage(hostWon ? "KEYBOARD" : "CONTROLLER_1"));
            Assert.Null(winMessage(hostWon ? "CONTROLLER_1" : "KEYBOARD"));
        }

        // Closing the result goes back to the lobby, which sends idle players (the second one made
        // no move) on to the main menu.
        Stubs.Engine.PressKey("Return");
        Fresh.Frames(60 * 3);
        Assert.Equal(new[] { "GAME", "ONLINE_LOBBY", "MAIN_MENU" }, states.GetRange(states.Count - 3, 3));
    }

    [Fact]
    public void AnAcceptedInviteGoesThroughTheInviteeLobbyToTheInvitedLobbyAndBackWhenItIsGone()
    {
        Fresh.World();
        GameSetupData setup = null;
        Singleton<StateManager>.instance.stateChanged += (state, previous, data) => setup = data as GameSetupData ?? setup;
        List<string> states = Fresh.Start();
        Stubs.Engine.PressKey("Return");
        Fresh.Frames(90);

        // What SteamInviteManager does with a "+connect_lobby" launch argument once the main menu
        // is up (a test process has none): the invited lobby is not in this process.
        Singleton<StateManager>.instance.ChangeState("ACCEPT_ONLINE_INVITE", MonoBehaviourSingleton<SteamInviteManager>.instance.currentLobbyId);
        Fresh.Frames(90);
        Assert.Equal(GameSetupData.InviteMode.INVITEE, setup.inviteMode);

        // character, brick pack, accept: the lobby asks Steam for the invited lobby, which is gone,
        // so it shows why and goes back to the main menu without hosting.
        foreach (string key in new[] { "Return", "Return", "Return" })
        {
            Stubs.Engine.PressKey(key);
            Fresh.Frames(90);
        }
        Fresh.Frames(60 * 2);
        Assert.Equal(new[] { "START", "MAIN_MENU", "ACCEPT_ONLINE_INVITE", "ONLINE_PLAYER_SELECT", "ONLINE_LOBBY", "MAIN_MENU" }, states);
        Assert.False(NetworkServer.active);
    }
}
