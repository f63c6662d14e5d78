using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>
/// A user's progress kept through a save and a load, a rebound key reaching the input layer, and
/// downloadable characters unlocked only when the store says they are owned.
/// </summary>
public class SaveInputTests
{
    [Fact]
    public void UsersProgressSurvivesASaveAndALoad()
    {
        Stubs.Engine.Reset();
        IUser user = _StartUserWithSaveData();
        // The user's save key is its Steam id; nothing from an earlier run may be stored there.
        PlayerPrefs.DeleteKey(((PCSteamUser)user).steamId.ToString());
        PlayerStats stats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");
        LeaderboardSaveModel board = Singleton<SaveDataManager>.instance.GetSaveModel<LeaderboardSaveModel>("LB");
        stats.experience = 1234;
        stats.chosenWizardId.value = 3;
        stats.GetGamePlayStats("RACE", "PRO").localStarted.value = 2;
        stats.keyMapping[0].inputId = KeyCode.Q;
        board.score = 99.5f;
        board.rank = 7;
        board.scoreSent = false;
        Singleton<SaveDataManager>.instance.SaveUser(user);

        // A fresh start: new managers, new default models, then the load.
        Singleton<SaveDataManager>.instance.Cleanup();
        user = _StartUserWithSaveData();
        Singleton<SaveDataManager>.instance.LoadUser(user);

        stats = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS");
        board = Singleton<SaveDataManager>.instance.GetSaveModel<LeaderboardSaveModel>("LB");
        Assert.Equal(1234, stats.experience);
        Assert.Equal(3, stats.chosenWizardId.value);
        Assert.Equal(2, stats.GetGamePlayStats("RACE", "PRO").localStarted.value);
        Assert.Equal(KeyCode.Q, stats.keyMapping[0].inputId);
        Assert.Equal(99.5f, board.score);
        Assert.Equal(7, board.rank);
        Assert.False(board.scoreSent);
    }

    [Fact]
    public void AKeyRebindingReachesTheActionLayer()
    {
        Stubs.Engine.Reset();
        Singleton<SaveDataManager>.instance.Cleanup();
        Singleton<InputActionManager>.instance.Cleanup();
        _StartUserWithSaveData();
        KeybindingItemSelectModel moveLeft = Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").keyMapping[0];
        moveLeft.inputId = KeyCode.Q;
        KeyInputMethod keyboard = new GameObject("Keyboard").AddComponent<KeyInputMethod>();
        new MapKeyboardInputCommand(MonoBehaviourSingleton<InputManager>.instance, keyboard).Execute();
        var actions = new List<string>();
        Singleton<InputActionManager>.instance.inputLayer.action += (id, value) => { if (value > 0) actions.Add(id); };

        Assert.Contains("MOVE_LEFTKEYBOARD", _Press("Q", actions));
        Assert.DoesNotContain("MOVE_LEFTKEYBOARD", _Press("LeftArrow", actions));

        moveLeft.Reset();

        Assert.DoesNotContain("MOVE_LEFTKEYBOARD", _Press("Q", actions));
        Assert.Contains("MOVE_LEFTKEYBOARD", _Press("LeftArrow", actions));
    }

    [Fact]
    public void AnOwnedDlcPackAddsItsCharactersAndAnUnownedOneDoesNot()
    {
        Singleton<CharacterManager>.instance.Cleanup();
        Singleton<DLCManager>.instance.Cleanup();
        new InitCharacterManagerCommand().Execute();
        SteamApps.SetDlcOwnedForTest(new AppId_t(9001), true);
        SteamApps.SetDlcOwnedForTest(new AppId_t(9002), false);

        Singleton<DLCManager>.instance.SetImplementation(new SteamDLCManager());
        Singleton<DLCManager>.instance.RegisterDLCPack("OWNED", new CharacterDLCPack("OWNED", new int[] { 4, 5 }));
        Singleton<DLCManager>.instance.RegisterDLCPack("NOT_OWNED", new CharacterDLCPack("NOT_OWNED", new int[] { 6 }));
        Singleton<DLCManager>.instance.Init();
        Singleton<DLCManager>.instance.AddDLCMapping("OWNED", "9001");
        Singleton<DLCManager>.instance.AddDLCMapping("NOT_OWNED", "9002");

        Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5 }, Singleton<CharacterManager>.instance.availableCharacters);
    }

    /// <summary>
    /// The user and save steps of the start: the save data template, then the user.
    /// </summary>
    private static IUser _StartUserWithSaveData()
    {
        Singleton<SaveDataManager>.instance.Init();
        Singleton<SaveDataManager>.instance.RegisterSaveObject("PS", new PlayerStats());
        Singleton<SaveDataManager>.instance.RegisterSaveObject("LB", new LeaderboardSaveModel());
        MonoBehaviourSingleton<UserManager>.instance.SetImplementation(new PCUserManager());
        MonoBehaviourSingleton<UserManager>.instance.Init();
        return MonoBehaviourSingleton<UserManager>.instance.currentUser;
    }

    /// <summary>
    /// Presses a key for one frame and returns the pressed actions the top layer got in it.
    /// </summary>
    private static List<string> _Press(string key, List<string> actions)
    {
        actions.Clear();
        Stubs.Engine.PressKey(key);
        Stubs.Engine.Tick(1f / 60f);
        return new List<string>(actions);
    }
}
