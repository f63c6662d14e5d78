using System.Collections.Generic;
using Xunit;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Short games of each mode family through their game type controller and the stand-in's frames.
/// </summary>
public class ModeTests
{
    /// <summary>Local multiplayer controller that lets the test reach a board's game model.</summary>
    private class LocalGame : LocalMultiplayerGameTypeController
    {
        public LocalGame(GameSetupData setup, AbstractGameMode mode) : base(setup, mode, null) { }
        public GameModel Model(string id) { return _gameControllers[id].gameModel; }
    }

    /// <summary>Leaderboard controller that lets the test reach its board.</summary>
    private class LeaderboardGame : SinglePlayerLeaderboardGameTypeController
    {
        public LeaderboardGame(GameSetupData setup, AbstractGameMode mode, SinglePlayerLeaderboardGameModeModel model)
            : base(setup, "P1", mode, model, MonoBehaviourSingleton<UserManager>.instance.currentUser) { }
        public AbstractGameController board { get { return _gameControllers["P1"]; } }
    }

    /// <summary>Trial controller that lets the test reach the player's board.</summary>
    private class TrialGame : SinglePlayerGameTypeController
    {
        public TrialGame(GameSetupData setup, AbstractGameMode mode, AbstractSinglePlayerGameModeModel model)
            : base(setup, "P1", mode, model, MonoBehaviourSingleton<UserManager>.instance.currentUser) { }
        public AbstractGameController board { get { return _gameControllers["P1"]; } }
    }

    /// <summary>Cup flow that lets the test reach the boards of the game being played.</summary>
    private class Cup : CupMatchFlowController
    {
        public Dictionary<string, AbstractGameController> boards = new Dictionary<string, AbstractGameController>();
        public Cup(CupMatchFlowControllerFactory factory) : base(factory.cupType, factory.targetScore, "MULTIPLAYER_LOCAL") { }
        public override void SetGameController(AbstractGameController controller)
        {
            base.SetGameController(controller);
            boards[controller.id] = controller;
        }
    }

    private static GameSetupData _Setup(params string[] inputs)
    {
        var setup = new GameSetupData();
        setup.inputs = inputs;
        setup.wizardIds = new int[inputs.Length];
        setup.brickPacks = new string[inputs.Length];
        return setup;
    }

    private static AbstractGameMode _CreateMode(IGameModeFactory factory, BackgroundsFactory backgrounds)
    {
        Fresh.World();
        new InitResourcesCommand().Execute();
        new InitAudioResourcesCommand().Execute();
        new InitBricksCommand().Execute();
        new InitSpellsCommand().Execute();
        new InitEffectTriggersCommand().Execute();
        Singleton<SaveDataManager>.instance.Init();
        new InitRemoteSettingsCommand().Execute();
        new InitPlayerStatsCommand().Execute();
        new InitLeaderboardsCommand().Execute();
        new InitGameTypesAndModesCommand().Execute();
        MonoBehaviourSingleton<UserManager>.instance.SetImplementation(new PCUserManager());
        MonoBehaviourSingleton<UserManager>.instance.Init();
        new InitAnalyticsCommand().Execute();
        MonoBehaviourSingleton<ControllerManager>.instance.usedControllers = new List<string> { "P1", "P2" };
        factory.preInit += created => {
            created.skipExplanation = true;
            if (created is AbstractMultiPlayerGameMode) {
                ((AbstractMultiPlayerGameMode)created).skipModeTitle = true;
            }
        };
        AbstractGameMode mode = factory.CreateGameMode();
        mode.SetBackgroundFactory(backgrounds);
        return mode;
    }

    private static void _Run(AbstractGameTypeController controller, float seconds, System.Func<bool> until = null)
    {
        for (float t = 0; t < seconds && (until == null || !until()); t += 1f / 60f)
        {
            Stubs.Engine.Tick(1f / 60f);
            controller.Update();
            controller.FixedUpdate();
        }
    }

    [Fact]
    public void ALocalRaceIsWonByTheBoardThatHoldsTheTargetHeight()
    {
        AbstractGameMode mode = _CreateMode(new MultiplayerRaceModeEasyFactory().Create(), new BackgroundsFactory(typeof(RaceBackground), typeof(RaceForeground)));
        string[] winners = null;
        mode.gameModeEnd += (ids, values, ranks, defaultWin) => winners = ids;
        var game = new LocalGame(_Setup("P1", "P2"), mode);
        game.Init();
        game.StartGame();
        _Run(game, 20f, () => mode.stateMachine.state == "PLAY");
        Assert.Equal("PLAY", mode.stateMachine.state);

        float target = game.Model("P2").GetDataModel<DataModelFloat>("TARGET_HEIGHT").value;
        game.Model("P2").GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value = target + 1;
        _Run(game, 10f, () => winners != null);

        Assert.Equal(new[] { "P2" }, winners);
        Assert.Equal("END", mode.stateMachine.state);
    }

    [Fact]
    public void ALocalRaceTowerCollectsASpellFromALineBelowTheTarget()
    {
        AbstractGameMode mode = _CreateMode(new MultiplayerRaceModeEasyFactory().Create(), new BackgroundsFactory(typeof(RaceBackground), typeof(RaceForeground)));
        var game = new LocalGame(_Setup("P1", "P2"), mode);
        game.Init();
        game.StartGame();
        // Two boards: a line every 9 units, the first well below the target of 25.
        DataModelString spell = game.Model("P1").GetDataModel<DataModelString>("SPELL");
        _Run(game, 80f, () => spell.value != null);

        Assert.Contains(spell.value, new[] { "IVY", "PETRIFY", "SLOW" });
        Assert.True(game.Model("P1").GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value < 25f);
    }

    [Fact]
    public void ASurvivalBoardThatLosesItsLastHealthIsOutAndTheLastBoardLeftWins()
    {
        AbstractGameMode mode = _CreateMode(new MultiplayerSurvivalModeEasyFactory().Create(), new BackgroundsFactory(typeof(SurvivalBackground), typeof(MistForeground)));
        var ended = new List<string>();
        string[] winners = null;
        mode.gameEnd += (id, value) => ended.Add(id);
        mode.gameModeEnd += (ids, values, ranks, defaultWin) => winners = ids;
        var game = new LocalGame(_Setup("P1", "P2"), mode);
        game.Init();
        game.StartGame();
        _Run(game, 20f, () => mode.stateMachine.state == "PLAY");

        DataModelInt health = game.Model("P1").GetDataModel<DataModelInt>("HEALTH");
        while (health.value > 0)
        {
            health.value--;
            _Run(game, 0.1f);
        }
        _Run(game, 5f, () => winners != null);

        Assert.Equal(new[] { "P1" }, ended);
        Assert.Equal(new[] { "P2" }, winners);
    }

    [Fact]
    public void ASpellCastANormalRaceWonAndASurvivalsCurseWavesReachTheUsersTotals()
    {
        AbstractGameMode mode = _CreateMode(new MultiplayerRaceModeNormalFactory().Create(), new BackgroundsFactory(typeof(RaceBackground), typeof(RaceForeground)));
        mode.levelId = "RACE_NORMAL";
        var game = new LocalGame(_Setup("P1", "P2"), mode);
        game.Init();
        game.StartGame();
        _Run(game, 20f, () => mode.stateMachine.state == "PLAY");
        GameStats stats = MonoBehaviourSingleton<UserManager>.instance.GetUserByControllerId("P1").gameStats;
        game.Model("P1").GetDataModel<DataModelString>("SPELL").value = "SLOW";
        Singleton<InputActionManager>.instance.HandleAction("ACTIVATE_SPELL" + "P1", 1f);
        _Run(game, 2f);
        float target = game.Model("P1").GetDataModel<DataModelFloat>("TARGET_HEIGHT").value;
        // The board holds the target height through the countdown: a brick landing meanwhile doesn't bring it down.
        TowerHeightModel height = game.Model("P1").GetDataModel<TowerHeightModel>("TOWER_HEIGHT");
        height.valueChanged += (value, previous) => height.value = System.Math.Max(value, target + 1);
        height.value = target + 1;
        _Run(game, 30f, () => stats.levelComplete.value);

        // The local game's start: its mode and two players.
        Assert.Contains("RACE_NORMAL 2", _KeptAnalytics("LOCAL_MULTIPLAYER"));
        Assert.Equal(new[] { "SLOW" }, stats.spellsUsed);
        // From the start of play, past the two seconds of the cast, to the end of the countdown.
        Assert.InRange(stats.fastestNormalRaceTime.value, 2f, 10f);

        mode = _CreateMode(new MultiplayerSurvivalModeNormalFactory().Create(), new BackgroundsFactory(typeof(SurvivalBackground), typeof(MistForeground)));
        game = new LocalGame(_Setup("P1", "P2"), mode);
        game.Init();
        game.StartGame();
        stats = MonoBehaviourSingleton<UserManager>.instance.GetUserByControllerId("P1").gameStats;
        _Run(game, 60f, () => stats.highestWaveNumber.value > 0);

        Assert.Equal(1, stats.highestWaveNumber.value);
    }

    /// <summary>
    /// The leaderboard world the init command builds, its one endless mode played by one board
    /// until the mode is in PLAY.
    /// </summary>
    private static LeaderboardGame _PlayEndless(System.Func<List<SelectModel>, AbstractCommand> init, out AbstractGameMode mode)
    {
        var worlds = new List<SelectModel>();
        init(worlds).Execute();
        var model = (SinglePlayerLeaderboardGameModeModel)((WorldModel)worlds[0]).gameModes[0];
        AbstractGameMode created = _CreateMode(model.gameModeFactory, model.menuBackgroundFactory);
        created.levelId = model.id;
        Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").chosenWizardId.value = 0;
        var game = new LeaderboardGame(_Setup("P1"), created, model);
        game.Init();
        game.StartGame();
        _Run(game, 20f, () => created.stateMachine.state == "PLAY");
        mode = created;
        return game;
    }

    [Fact]
    public void AnEndlessRaceScoreIsRegisteredOnItsLeaderboardGroup()
    {
        AbstractGameMode mode;
        LeaderboardGame game = _PlayEndless(worlds => new InitEndlessRaceModeCommand(worlds), out mode);
        Assert.Equal("PLAY", mode.stateMachine.state);
        // The pacer is drawn where it stands: its layer rises with PACER_HEIGHT.
        Transform pacer = GameObject.Find("EndlessRacePaceLayer(Clone)").transform;
        float pacerY = pacer.position.y;
        _Run(game, 2f);
        Assert.True(pacer.position.y > pacerY);

        game.board.DisableBrickSpawning();
        game.board.gameModel.GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value = 3.2f;
        List<Leaderboard> group = Singleton<LeaderboardManager>.instance.GetLeaderboardsGroup("LB_R");
        _Run(game, 90f, () => group[0].score > 0);

        Assert.Equal(32f, ((AbstractEndlessGameMode)mode).GetScore());
        Assert.All(group, leaderboard => Assert.Equal(32f, leaderboard.score));
    }

    [Fact]
    public void AnEndlessRaceTowerReachingItsCheckpointLineRaisesTheTarget()
    {
        AbstractGameMode mode;
        LeaderboardGame game = _PlayEndless(worlds => new InitEndlessRaceModeCommand(worlds), out mode);
        DataModelFloat target = game.board.gameModel.GetDataModel<DataModelFloat>("TARGET_HEIGHT");
        _Run(game, 40f, () => target.value > 10f);

        Assert.Equal(20f, target.value);
        Assert.Contains(game.board.gameModel.GetDataModel<DataModelString>("SPELL_PREVIEW").value, new[] { "IVY", "PETRIFY", "SLOW" });
    }

    [Fact]
    public void AnEndlessPuzzleLevelsUpOnceItsBricksAreUsed()
    {
        AbstractGameMode mode;
        LeaderboardGame game = _PlayEndless(worlds => new InitEndlessPuzzleModeCommand(worlds), out mode);
        GameModel board = game.board.gameModel;
        // A level of two bricks: the second brick placed below the laser levels up.
        board.GetDataModel<DataModelInt>("TARGET_BRICKS").value = 2;
        DataModelString spell = board.GetDataModel<DataModelString>("SPELL");
        _Run(game, 30f, () => spell.value != null);

        // The laser rises 4 and the invisible picker hands out UNDO.
        Assert.Equal(10.2f, board.GetDataModel<DataModelFloat>("TARGET_HEIGHT").value, 3);
        Assert.Equal(10.2f, ((MaximumHeightGamePlayRule)game.board.gamePlayRule).maxY, 3);
        Assert.Equal("UNDO", spell.value);
    }

    [Fact]
    public void AnEndlessSurvivalTowerGrowingThroughASpellLineCollectsItsSpell()
    {
        AbstractGameMode mode;
        LeaderboardGame game = _PlayEndless(worlds => new InitEndlessSurvivalModeCommand(worlds), out mode);
        // The falling bricks pass through the first line; the tower reaching it collects it.
        DataModelString spell = game.board.gameModel.GetDataModel<DataModelString>("SPELL");
        _Run(game, 60f, () => spell.value != null);

        Assert.Contains(spell.value, new[] { "IVY", "MINIBASE", "PETRIFY" });
        Assert.True(game.board.gameModel.GetDataModel<DataModelFloat>("TOWER_HEIGHT").value > 18f);
    }

    [Fact]
    public void AnEndlessSurvivalRunsEndReachesThePlayersStats()
    {
        // Started after a won trial: the run's start keeps none of the trial's end.
        _PlayFirstTrial();
        Singleton<GameTypeAndModeManager>.instance.GetSelectModelById<GameModeModel>("LB_S").gameModeFactory.preInit += created => created.AddStateController("SPY", new BoardSpy());
        GameModel trial = BoardSpy.last.player.gameModel;
        trial.GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value = trial.GetDataModel<DataModelFloat>("TARGET_HEIGHT").value + 1;
        Fresh.Frames(60 * 30);
        _Keys("DownArrow", "DownArrow", "Return");                            // next, retry: quit
        Fresh.Frames(300);                                                    // the level select's medal animation
        _Keys("Escape", "Return", "Return", "DownArrow", "Return");            // character, brick pack, endless
        _Keys("DownArrow", "DownArrow", "Return", "Return");                  // the survival world, its explanation
        Assert.Equal(new[] { "LB_S STARTED" }, _KeptAnalytics("LEADERBOARD"));

        AbstractGameController board = BoardSpy.last.player;
        GameStats stats = board.user.gameStats;
        _FramesUntil(() => board.gameModel.GetDataModel<DataModelInt>("BRICK_COUNT").value > 0);
        board.gameModel.GetDataModel<DataModelInt>("HEALTH").value = 0;
        _FramesUntil(() => board.stateMachine.state == "BASK");

        // The leaderboard's ended event waits on levelComplete and carries the run's brick count.
        Assert.Equal("BASK", board.stateMachine.state);
        Assert.True(stats.levelComplete.value);
        Assert.True(stats.brickCount.value > 0);
        Assert.Equal(new[] { "LB_S STARTED", "LB_S ENDED " + stats.brickCount.value }, _KeptAnalytics("LEADERBOARD"));
    }

    [Fact]
    public void APuzzleTrialIsWonWhenItsBricksStandStillBelowTheLaser()
    {
        // The first puzzle level of the trials, with a target a tower left to fall straight down
        // can reach: three bricks below the laser.
        Fresh.World();
        Singleton<SaveDataManager>.instance.Init();
        new InitGameTypesAndModesCommand().Execute();
        var model = Singleton<GameTypeAndModeManager>.instance.GetSelectModelById<SinglePlayerPuzzleGameModeModel>("SP_10");
        AbstractGameMode mode = _CreateMode(new SinglePlayerPuzzleGameModeFactory(3, 8f, 3), model.menuBackgroundFactory);
        Singleton<SaveDataManager>.instance.GetSaveModel<PlayerStats>("PS").chosenWizardId.value = 0;
        string[] winners = null;
        mode.gameModeEnd += (ids, values, ranks, defaultWin) => winners = ids;
        GameSetupData setup = _Setup("P1");
        setup.selectedBrickPacks = new Dictionary<int, string> { { 0, "_DEFAULT_PACK" } };
        var game = new TrialGame(setup, mode, model);
        game.Init();
        game.StartGame();
        _Run(game, 20f, () => mode.stateMachine.state == "PLAY");
        Assert.Equal("PLAY", mode.stateMachine.state);

        DataModelInt bricks = game.board.gameModel.GetDataModel<DataModelInt>("BRICK_COUNT");
        _Run(game, 60f, () => winners != null);

        Assert.Equal(new[] { "P1" }, winners);
        Assert.Equal(3, bricks.value);
        _Run(game, 30f, () => model.progressModel.state.value == "COMPLETED");
        Assert.Equal("COMPLETED", model.progressModel.state.value);
    }

    [Fact]
    public void ACupCountsEachRacesMedalsAndStartsTheNextUntilAPlayerReachesItsCount()
    {
        // The game's own start, then a local race cup of two as the mode select hands it to GAME.
        Fresh.World();
        Fresh.Start();
        GameTypeModel local = Singleton<GameTypeAndModeManager>.instance.GetGameTypeModelByType("MULTIPLAYER_LOCAL");
        GameSetupData setup = _Setup("KEYBOARD", "CONTROLLER_1");
        setup.gameType = local;
        setup.gameMode = (GameModeModel)((WorldModel)local.worlds[0]).gameModes[0];
        setup.gameModes = new List<GameModeModel> { setup.gameMode };
        var cup = new Cup((CupMatchFlowControllerFactory)Singleton<GameTypeAndModeManager>.instance.GetGameTypeFlowModelById("TINY").factory);
        setup.gameTypeFlow = cup;
        var states = new List<string>();
        Singleton<StateManager>.instance.ChangeState("GAME_MODE_SELECT", new GameModeSelectStateData(new ModeSelectStats(), true, setup));
        Fresh.Frames(120);
        Singleton<StateManager>.instance.stateChanged += (state, previous, data) => states.Add(state);
        Singleton<StateManager>.instance.ChangeState("GAME", setup);

        // A race won gives 3 medals and second place 2; TINY is won at 6.
        Assert.Equal(new[] { "3/6", "2/6" }, _WinCupRace(cup, "KEYBOARD"));
        Assert.False(cup.finished);
        Assert.Equal(new[] { "GAME", "RELOAD_LEVEL", "GAME" }, states);

        Assert.Equal(new[] { "6/6", "4/6" }, _WinCupRace(cup, "KEYBOARD"));
        Assert.True(cup.finished);
        Assert.Equal(new[] { "GAME", "RELOAD_LEVEL", "GAME" }, states);
        // Past the winner popup the cup is over: back to the mode select.
        Stubs.Engine.PressKey("Return");
        Fresh.Frames(300);
        Assert.Equal(new[] { "GAME", "RELOAD_LEVEL", "GAME", "GAME_MODE_SELECT" }, states);
    }

    /// <summary>
    /// Holds the winner's tower above its target until the cup's results show, returns their
    /// scores and continues.
    /// </summary>
    private static string[] _WinCupRace(Cup cup, string winner)
    {
        var scores = new List<string>();
        for (int i = 0; i < 3600 && scores.Count == 0; i++)
        {
            AbstractGameController board;
            if (cup.boards.TryGetValue(winner, out board))
            {
                board.gameModel.GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value = board.gameModel.GetDataModel<DataModelFloat>("TARGET_HEIGHT").value + 1;
            }
            Fresh.Frames(1);
            foreach (TMPro.TextMeshProUGUI text in GameObject.Find("Popup UI").GetComponentsInChildren<TMPro.TextMeshProUGUI>())
            {
                if (text.name == "Score") scores.Add(text.text);
            }
        }
        Fresh.Frames(120);
        Stubs.Engine.PressKey("Return");
        Fresh.Frames(300);
        return scores.ToArray();
    }

    /// <summary>
    /// Rides in a mode's states, as its state controllers do, to hand the test the player's
    /// board and the mode's state. The newest game's spy is <c>last</c>.
    /// </summary>
    private class BoardSpy : AbstractGameModeController
    {
        public static BoardSpy last;
        public BoardSpy() { last = this; }
        public AbstractGameController player { get { return _gameControllers[0]; } }
        public string modeState { get { return _stateFlowController.stateMachine.state; } }
    }

    /// <summary>
    /// The game's own start with no saved progress, then the keys into the first trial level (a
    /// race) past its two explanations, until it plays. Returns the states entered.
    /// </summary>
    private static List<string> _PlayFirstTrial()
    {
        Fresh.World();
        PlayerPrefs.DeleteKey(Steamworks.SteamUser.GetSteamID().ToString());
        List<string> states = Fresh.Start();
        Singleton<GameTypeAndModeManager>.instance.GetSelectModelById<GameModeModel>("SR_03").gameModeFactory.preInit += mode => mode.AddStateController("SPY", new BoardSpy());

        // start, main menu: single player, character, brick pack, trials, the first level
        _Keys("Return", "DownArrow", "Return", "Return", "Return", "Return", "Return");
        _Keys("Return", "Return");
        _FramesUntil(() => BoardSpy.last.modeState == "PLAY");
        Assert.Equal("PLAY", BoardSpy.last.modeState);
        return states;
    }

    /// <summary>Runs frames until the condition holds, twenty seconds at most.</summary>
    private static void _FramesUntil(System.Func<bool> until)
    {
        for (int i = 0; i < 1200 && !until(); i++) {
            Fresh.Frames(1);
        }
    }

    /// <summary>Presses each key for one frame, then lets two seconds of frames pass.</summary>
    private static void _Keys(params string[] keys)
    {
        foreach (string key in keys) {
            Stubs.Engine.PressKey(key);
            Fresh.Frames(120);
        }
    }

    [Fact]
    public void AWonTrialIsSavedWithTheUserAndItsMedalShownOnTheLevelSelect()
    {
        List<string> states = _PlayFirstTrial();
        var level = Singleton<GameTypeAndModeManager>.instance.GetSelectModelById<AbstractSinglePlayerGameModeModel>("SR_03");
        GameModel board = BoardSpy.last.player.gameModel;
        board.GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value = board.GetDataModel<DataModelFloat>("TARGET_HEIGHT").value + 1;
        Fresh.Frames(60 * 30);              // the countdown, the roof, the bask, the end popup
        _Keys("DownArrow", "DownArrow", "Return");  // next, retry: quit
        Fresh.Frames(300);                  // the level select's medal animation

        Assert.Equal("SINGLE_PLAYER_LEVEL_SELECT", states[states.Count - 1]);
        Assert.Equal("COMPLETED", level.progressModel.seenState);
        Assert.Equal("1/" + Singleton<GameTypeAndModeManager>.instance.GetNumMedals(), WBTools.FindChildByName(GameObject.Find("UI Root/Container"), "MedalsText").GetComponent<TMPro.TextMeshProUGUI>().text);
        // Kept with the user: a load brings the completed level back.
        level.progressModel.state.value = "UNLOCKED";
        Singleton<SaveDataManager>.instance.LoadUser(MonoBehaviourSingleton<UserManager>.instance.currentUser);
        Assert.Equal("COMPLETED", level.progressModel.state.value);
    }

    [Fact]
    public void ALostTrialsRetryReloadsTheLevelStraightIntoPlay()
    {
        List<string> states = _PlayFirstTrial();
        BoardSpy.last.player.DisableBrickSpawning();
        Fresh.Frames(60 * 110);             // the time runs out, the enemy's bask, the end popup
        _Keys("Return");                    // retry (no next: the level is not completed)
        Fresh.Frames(300);

        Assert.Equal(new[] { "GAME", "RELOAD_LEVEL", "GAME" }, states.GetRange(states.Count - 3, 3));
        Assert.Equal("PLAY", BoardSpy.last.modeState);
        Assert.Equal("UNLOCKED", Singleton<GameTypeAndModeManager>.instance.GetSelectModelById<AbstractSinglePlayerGameModeModel>("SR_03").progressModel.state.value);
    }

    [Fact]
    public void ATrialsBricksPlacedAreStillOnTheUsersStatsAfterARestart()
    {
        _PlayFirstTrial();
        Fresh.Frames(60 * 20);              // bricks land
        _Keys("Escape", "DownArrow", "DownArrow", "Return");  // pause: quit; leaving the game saves the user
        int placed = MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.bricksPlaced.value;
        Assert.True(placed > 0);

        // A restart: the save file outlives it.
        string save = System.IO.File.ReadAllText("game.playerprefs.json");
        Fresh.World();
        System.IO.File.WriteAllText("game.playerprefs.json", save);
        Fresh.Start();
        Assert.Equal(placed, MonoBehaviourSingleton<UserManager>.instance.currentUser.gameStats.bricksPlaced.value);
    }

    [Fact]
    public void ATrialLostRetriedAndWonThenTheNextKeepOneStartedLostOrWonEventEach()
    {
        _PlayFirstTrial();
        BoardSpy.last.player.DisableBrickSpawning();
        Fresh.Frames(60 * 110);             // the time runs out: lost
        _Keys("Return");                    // retry
        Fresh.Frames(300);
        GameModel board = BoardSpy.last.player.gameModel;
        board.GetDataModel<TowerHeightModel>("TOWER_HEIGHT").value = board.GetDataModel<DataModelFloat>("TARGET_HEIGHT").value + 1;
        Fresh.Frames(60 * 30);              // won
        _Keys("Return");                    // next: the second level starts
        Fresh.Frames(300);

        Assert.Equal(new[] { "LEVEL_1_1 STARTED", "LEVEL_1_1 LOST", "LEVEL_1_1 STARTED", "LEVEL_1_1 WON", "LEVEL_1_2 STARTED" }, _KeptAnalytics("SINGLEPLAYER"));

        // Quitting sends the session's end with what was kept.
        Application.Quit();
        Assert.Empty(_KeptAnalytics("SINGLEPLAYER"));
        Assert.True((bool)typeof(AnalyticsManager).GetField("_endSessionAnalyticsSent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AnalyticsManager.instance));
    }

    /// <summary>The analytics events of a category kept for the next send: action, label and value where there is one.</summary>
    private static List<string> _KeptAnalytics(string category)
    {
        var kept = (List<AnalyticsData>)typeof(AnalyticsManager).GetField("_unsentAnalytics", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(AnalyticsManager.instance);
        return kept.FindAll(data => data.category == category).ConvertAll(data => data.action + " " + data.label + (data.hasValue ? " " + data.value : ""));
    }
}
