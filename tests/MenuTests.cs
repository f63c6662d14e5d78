using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The menu paths a player takes with the keyboard, through StateManager and the input layer.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Stands for the game screen: records the setup it is entered with.
    /// </summary>
    private class GameArrival : AbstractStateController
    {
        public GameSetupData setup;

        public override void Enable(string prevStateName, object data = null)
        {
            setup = (GameSetupData)data;
        }
    }

    [Fact]
    public void ATrialGoesFromTheMainMenuThroughSinglePlayerAndLevelSelectIntoTheGame()
    {
        GameArrival game = _StartMenus();
        GameTypeModel trials = Singleton<GameTypeAndModeManager>.instance.GetGameTypeModelByType("SINGLE_PLAYER");

        _Press("DownArrow");    // main menu: single player
        _Press("Return");
        _Press("Return");       // character
        _Press("Return");       // brick pack
        _Press("Return");       // trials
        _Press("Return");       // first level

        Assert.NotNull(game.setup);
        Assert.Same(((WorldModel)trials.worlds[0]).gameModes[0], game.setup.gameMode);
        Assert.Equal(new[] { "KEYBOARD" }, game.setup.inputs);
    }

    [Fact]
    public void LocalPlayGoesFromTheMainMenuThroughPlayerAndModeSelectIntoTheGame()
    {
        GameArrival game = _StartMenus();
        InControl.InputDevice pad = _PlugInAPad();
        _LocalPlayToTheModeSelect(pad);
        _PressPad(pad, 3);      // world, difficulty, cup

        Assert.NotNull(game.setup);
        Assert.Equal("MULTIPLAYER_LOCAL", game.setup.gameType.type);
        Assert.Equal(new[] { "CONTROLLER_1", "KEYBOARD" }, game.setup.inputs);
        Assert.Equal(2, game.setup.wizardIds.Length);
        Assert.NotNull(game.setup.gameMode);
        Assert.NotNull(game.setup.gameTypeFlow);
    }

    [Fact]
    public void TheModeSelectOpensAgainOnTheWorldAndDifficultyLastChosen()
    {
        GameArrival game = _StartMenus();
        InControl.InputDevice pad = _PlugInAPad();
        _LocalPlayToTheModeSelect(pad);
        _Press("DownArrow", 3); // any world
        _PressPad(pad);
        _Press("DownArrow");    // pro, found in the puzzle world only
        _PressPad(pad, 2);      // and a cup
        Assert.Equal("ANY", game.setup.selectedWorld);
        Assert.Equal("PRO", game.setup.selectedType);

        // Back from the game, the same choice stands.
        game.setup = null;
        Singleton<StateManager>.instance.ChangeState("MAIN_MENU");
        _Frames(120);
        _LocalPlayToTheModeSelect(pad);
        _PressPad(pad, 3);      // world, difficulty, cup
        Assert.Equal("ANY", game.setup.selectedWorld);
        Assert.Equal("PRO", game.setup.selectedType);
    }

    [Fact]
    public void APadUnpluggedInPlayerSelectFreesItsSeatAndInAGamePausesItUntilItsPopupIsClosed()
    {
        Fresh.World();
        List<string> states = Fresh.Start();
        _Press("Return");
        Singleton<ExplanationManager>.instance.explanationsEnabled = false;
        InControl.InputDevice pad = new InControl.InputDevice("XInput Controller");
        InControl.InputManager.AttachDevice(pad);
        _Frames(90);

        _Press("Return");       // main menu: local battle
        _PressPad(pad, 3);      // pad: join, character, brick pack
        _Press("Return", 3);    // keyboard: join, character, brick pack
        // Unplugged, the pad's seat is freed: the keyboard alone can't start.
        InControl.InputManager.DetachDevice(pad);
        _Frames(90);
        _Press("Return");
        Assert.Equal("PLAYER_SELECT", states[states.Count - 1]);

        InControl.InputManager.AttachDevice(pad);
        _Frames(90);
        _PressPad(pad, 3);
        _Press("Return", 4);    // keyboard: join, character, brick pack, start
        _PressPad(pad, 3);      // world, difficulty, cup
        Assert.Equal("GAME", states[states.Count - 1]);
        _Frames(600);           // the countdown

        // Unplugged in the race: the game waits, paused, behind a popup; closing it resumes. An idle
        // second pad of the same kind doesn't take the unplugged pad's seat.
        InControl.InputManager.AttachDevice(new InControl.InputDevice("XInput Controller"));
        _Frames(90);
        InControl.InputManager.DetachDevice(pad);
        _Frames(120);
        Assert.Equal(0f, Time.timeScale);
        _Press("Return");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ALockedWorldOpensWhenTheMedalCountReachesItsCost()
    {
        GameArrival game = _StartMenus();
        GameTypeModel trials = Singleton<GameTypeAndModeManager>.instance.GetGameTypeModelByType("SINGLE_PLAYER");
        WorldModel world1 = (WorldModel)trials.worlds[0];
        WorldModel world2 = (WorldModel)trials.worlds[1];
        // A sideways press per column of five levels leads out of world 1.
        int toWorld2 = (world1.gameModes.Count + 4) / 5;

        // One medal short of world 2: its level can't be started.
        for (int i = 0; i < world2.medalCost - 1; i++)
        {
            ((AbstractSinglePlayerGameModeModel)world1.gameModes[i]).CompleteLevel();
        }
        _Press("DownArrow");
        _Press("Return", 4);    // single player, character, brick pack, trials
        _Frames(1800);          // the completed levels' medals
        _Press("RightArrow", toWorld2);
        _Press("Return");
        Assert.False(world2.unlocked);
        Assert.Null(game.setup);

        // The last medal: back out and in again, and world 2 opens with its levels once its
        // unlock has dropped its chain's links.
        ((AbstractSinglePlayerGameModeModel)world1.gameModes[world2.medalCost - 1]).CompleteLevel();
        _Press("Escape");
        _Press("Return", 3);
        _Frames(1800);          // the last medal, then the unlock brings world 2 into view
        _Press("Return");

        Assert.True(world2.unlocked);
        Assert.Equal("UNLOCKED", ((AbstractSinglePlayerGameModeModel)world2.gameModes[0]).progressModel.state.value);
        Assert.Same(world2.gameModes[0], game.setup.gameMode);
    }

    [Fact]
    public void AVolumeSetOnTheSettingsScreenIsAppliedAndSavedWithTheUserOnGoingBack()
    {
        _StartMenus();
        var states = new List<string>();
        Singleton<StateManager>.instance.stateChanged += (state, previous, data) => states.Add(state);
        Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").sfxVolume = 0.5f;

        _Press("RightArrow");       // main menu: online
        _Press("DownArrow", 2);     // shop, help
        _Press("RightArrow");       // settings
        _Press("Return");
        _Press("LeftArrow");        // sound effects, one step down
        Assert.Equal(0.4f, MonoBehaviourSingleton<AudioManager>.instance.sfxUserVolume, 3);
        _Press("Escape");

        Assert.Equal(new[] { "SETTINGS", "MAIN_MENU" }, states);
        // The user's save holds the new volume.
        Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").sfxVolume = 1f;
        Singleton<SaveDataManager>.instance.LoadUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
        Assert.Equal(0.4f, Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").sfxVolume, 3);
    }

    [Fact]
    public void EscapeInATrialPausesItReturnResumesItAndQuitLeavesForTheLevelSelect()
    {
        // The whole start, as the host runs it, up to the main menu; no explanation popups.
        Fresh.World();
        List<string> states = Fresh.Start();
        _Press("Return");
        Singleton<ExplanationManager>.instance.explanationsEnabled = false;

        _Press("DownArrow");
        _Press("Return", 5);        // single player, character, brick pack, trials, first level
        // Escape pauses once the race is under way.
        for (int i = 0; i < 30 && Time.timeScale > 0f; i++)
        {
            _Press("Escape");
        }
        Assert.Equal(0f, Time.timeScale);
        _Press("Return");           // resume
        Assert.Equal(1f, Time.timeScale);
        _Press("Escape");
        _Press("DownArrow", 2);     // retry, quit
        _Press("Return");

        Assert.Equal(new[] { "START", "MAIN_MENU", "LOCAL_SINGLE_PLAYER_SELECT", "SINGLE_PLAYER_LEVEL_SELECT", "GAME", "SINGLE_PLAYER_LEVEL_SELECT" }, states);
    }

    /// <summary>
    /// A fresh world with the start's states and game types, a keyboard, a user with save data, and
    /// the main menu shown. GAME is replaced by a recorder.
    /// </summary>
    private static GameArrival _StartMenus()
    {
        Fresh.World();

        new InitResourcesCommand().Execute();
        Singleton<LanguageManager>.instance.LoadLanguage("en", false);
        new InitCharacterManagerCommand().Execute();
        new InitInputViewProfilesCommand().Execute();
        new InitExplanationsCommand().Execute();
        Singleton<BrickPackManager>.instance.AddBrickPack("_DEFAULT_PACK");

        // The save data template first (models register their progress), then the user.
        Singleton<SaveDataManager>.instance.Init();
        Singleton<SaveDataManager>.instance.RegisterSaveObject("PS", new PlayerStats());
        new InitGameTypesAndModesCommand().Execute();
        MonoBehaviourSingleton<UserManager>.instance.SetImplementation(new PCUserManager());
        MonoBehaviourSingleton<UserManager>.instance.Init();

        // The keyboard lives across scene loads, as the engine-driven managers do.
        KeyInputMethod keyboard = new GameObject("Keyboard").AddComponent<KeyInputMethod>();
        Object.DontDestroyOnLoad(keyboard.gameObject);
        new MapKeyboardInputCommand(MonoBehaviourSingleton<InputManager>.instance, keyboard).Execute();

        new InitStatesCommand().Execute();
        GameArrival game = new GameArrival();
        Singleton<StateManager>.instance.AddStateController("GAME", game);
        Singleton<StateManager>.instance.ChangeState("MAIN_MENU");
        _Frames(120);
        return game;
    }

    /// <summary>
    /// A pad plugged in: the controller manager seats it, the pad input method reports its buttons.
    /// </summary>
    private static InControl.InputDevice _PlugInAPad()
    {
        InputManager inputManager = MonoBehaviourSingleton<InputManager>.instance;
        new MapControllerInputCommand(inputManager, inputManager.gameObject.AddComponent<InControlInputMethod>()).Execute();
        InControl.InputDevice pad = new InControl.InputDevice("XInput Controller");
        InControl.InputManager.AttachDevice(pad);
        _Frames(90);
        return pad;
    }

    /// <summary>
    /// From the main menu into local play: the pad and the keyboard take a seat each and start.
    /// </summary>
    private static void _LocalPlayToTheModeSelect(InControl.InputDevice pad)
    {
        _Press("Return");       // main menu: local battle
        _PressPad(pad, 3);      // pad: join, character, brick pack
        _Press("Return", 3);    // keyboard: join, character, brick pack
        _Press("Return");       // start
    }

    /// <summary>
    /// Presses a key for one frame, then runs a second and a half of frames so the screens'
    /// transitions finish.
    /// </summary>
    private static void _Press(string key, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Stubs.Engine.PressKey(key);
            _Frames(90);
        }
    }

    /// <summary>
    /// Presses the pad's first action button for one frame, then lets the transitions finish.
    /// </summary>
    private static void _PressPad(InControl.InputDevice pad, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            pad.GetControl(InControl.InputControlType.Action1).SetValue(1f);
            _Frames(1);
            pad.GetControl(InControl.InputControlType.Action1).SetValue(0f);
            _Frames(90);
        }
    }

    private static void _Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Stubs.Engine.Tick(1f / 60f);
        }
    }
}
