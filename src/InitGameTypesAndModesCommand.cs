/*
 * Builds the selectable game types, their mode lists and the match flows, then registers them with
 * the GameTypeAndModeManager singleton. Four lists are filled by per-mode init commands, each
 * given the list or lists it works on. Each list is then wrapped in a GameTypeModel with a short
 * id, a Data key, a label and the page to navigate to. An extra auto-build game type is assembled
 * by hand from a GameModeFactory fed an ordered brick sequence chosen by a debug setting. Five
 * match flows are registered last, and the command always reports SUCCESS.
 */
using System;
using System.Collections.Generic;

public class InitGameTypesAndModesCommand : AbstractCommand {
    public InitGameTypesAndModesCommand() : base() {
    }

    public override void Execute() {
        // modes0 ends up as local multiplayer, modes1 as single player, modes2 as online and
        // modes3 as the leaderboard type, so the list numbers do not follow the registration order
        // below.
        List<SelectModel> modes0 = new List<SelectModel>();
        List<SelectModel> modes1 = new List<SelectModel>();
        List<SelectModel> modes2 = new List<SelectModel>();
        List<SelectModel> modes3 = new List<SelectModel>();
        
        // build ui model
        new InitMultiplayerRaceModeCommand(modes0).Execute();
        new InitMultiplayerSurvivalModeCommand(modes0).Execute();
        new InitMultiPlayerPuzzleModeCommand(modes0).Execute();
        
        // The online command is the only one given two lists, the local list modes0 and the online
        // list modes2.
        new InitOnlineMultiPlayerModeCommand(modes0, modes2).Execute();
        
        new InitSinglePlayerChallenge1ModeCommand(modes1).Execute();
        new InitSinglePlayerChallenge2ModeCommand(modes1).Execute();
        
        new InitSinglePlayerChallenge3ModeCommand(modes1).Execute();
        new InitSinglePlayerChallenge4ModeCommand(modes1).Execute();
        new InitSinglePlayerChallenge5ModeCommand(modes1).Execute();
        
        new InitEndlessRaceModeCommand(modes3).Execute();
        new InitEndlessPuzzleModeCommand(modes3).Execute();
        new InitEndlessSurvivalModeCommand(modes3).Execute();

        // build automatically
        List<string> newList;
        newList = new List<string>();
        // Only the values 1 and 2 change the sequence, and any other value gives the default one;
        // loops is 5 for value 2 and 1 otherwise.
        int mysterySet = Settings.debug.autoBuildBricksSet;
        int loops = mysterySet == 2 ? 5 : 1;
        for (int i = 0; i < loops; i++) {
            newList.Add(Names.Prefab.BRICK_I);
            newList.Add(Names.Prefab.BRICK_I);

            if (mysterySet == 1) {
                newList.Add(Names.Prefab.BRICK_MYSTERY_03);
                newList.Add(Names.Prefab.BRICK_MYSTERY_03);
                newList.Add(Names.Prefab.BRICK_MYSTERY_03);
            } else {
                newList.Add(Names.Prefab.BRICK_O);
                newList.Add(Names.Prefab.BRICK_O);
                newList.Add(Names.Prefab.BRICK_O);
            }
        }
        if (mysterySet == 2) {
            newList.Add(Names.Prefab.BRICK_I);
            newList.Add(Names.Prefab.BRICK_I);
            newList.Add(Names.Prefab.BRICK_MYSTERY_01);
            newList.Add(Names.Prefab.BRICK_MYSTERY_02);
            newList.Add(Names.Prefab.BRICK_MYSTERY_03);
        }
        
        GameModeFactory<AutoBuildGameMode> gameModeFactory = new GameModeFactory<AutoBuildGameMode>();
        gameModeFactory.floorFactory = new FloorFactory(Names.PrebuiltFloor.FLOOR_AUTO_BUILD, 12.5f);
        // ToArray hands the factory a copy of the sequence, so later edits to newList would not
        // reach it.
        gameModeFactory.brickPickerFactory = new OrderedNamedBrickPickerFactory(newList.ToArray(), 200);
        gameModeFactory.spellPickerFactory = new InstantSpellPickerFactory(null);
        gameModeFactory.spellContainerSpawnerFactory = new MoveDownSpellContainerSpawnerFactory(0, 0.5f, 18, 9);

        GameTypeModel gameType;
        gameType = new GameTypeModel(
            "mp",
            Data.MULTIPLAYER_LOCAL,
            "Local Multiplayer",
            modes0,
            Names.NavigateToPage.GAME
        );
        // Game types are registered in this order: local, online, single player, leaderboard and
        // then auto build.
        Singleton<GameTypeAndModeManager>.instance.RegisterGameType(gameType);

        gameType = new GameTypeModel(
            "om",
            Data.MULTIPLAYER_ONLINE,
            "Online Multiplayer",
            modes2,
            Names.NavigateToPage.ONLINE_LOBBY
        );
        Singleton<GameTypeAndModeManager>.instance.RegisterGameType(gameType);
        
        gameType = new GameTypeModel(
            "sp",
            Data.SINGLE_PLAYER,
            "Single Player",
            modes1,
            Names.NavigateToPage.GAME
        );
        Singleton<GameTypeAndModeManager>.instance.RegisterGameType(gameType);
        
        gameType = new GameTypeModel(
            "splb",
            Data.SINGLE_PLAYER_LEADERBOARD,
            "Single Player Leaderboard",
            modes3,
            Names.NavigateToPage.GAME
        );
        Singleton<GameTypeAndModeManager>.instance.RegisterGameType(gameType);


        string worldIndex = Names.World.RACE;
        string zoneIndex = "ABW";
        string zoneLabelIndex = "Auto Build World";
        // The auto-build world holds a single GameModeModel that uses the hand-built factory and
        // race background and foreground types, and that world is the only entry of the auto-build
        // game type.
        WorldModel world = new WorldModel(worldIndex, zoneIndex, zoneLabelIndex, new List<SelectModel> {
            new GameModeModel(
                Names.GameMode.AUTO_BUILD,
                "Auto Build",
                gameModeFactory,
                new BackgroundsFactory(new Type[] { typeof(RaceBackground), typeof(RaceForeground) }),
                null,
                null
            ),
        }, 0);
        gameType = new GameTypeModel(
            "AUTO_BUILD",
            Names.GameMode.AUTO_BUILD,
            "Auto Build",
            new List<SelectModel> { world },
            Names.NavigateToPage.GAME
        );
        Singleton<GameTypeAndModeManager>.instance.RegisterGameType(gameType);
        
        // Quick match uses a single-match factory, while the four cups take a name and a second
        // argument of 6, 12, 18 and 9; only the online cup is registered with unlocked set to
        // false.
        Singleton<GameTypeAndModeManager>.instance.RegisterGameTypeFlow(new GameTypeFlowModel(
            new SingleMatchFlowFactory(),
            Names.GameTypeFlow.QUICK_MATCH,
            unlocked: true
        ));
        Singleton<GameTypeAndModeManager>.instance.RegisterGameTypeFlow(new GameTypeFlowModel(
            new CupMatchFlowControllerFactory("TINY", 6),
            Names.GameTypeFlow.TINY,
            unlocked: true
        ));
        Singleton<GameTypeAndModeManager>.instance.RegisterGameTypeFlow(new GameTypeFlowModel(
            new CupMatchFlowControllerFactory("BIG", 12),
            Names.GameTypeFlow.BIG,
            unlocked: true
        ));
        Singleton<GameTypeAndModeManager>.instance.RegisterGameTypeFlow(new GameTypeFlowModel(
            new CupMatchFlowControllerFactory("SUPER", 18),
            Names.GameTypeFlow.SUPER,
            unlocked: true
        ));
        Singleton<GameTypeAndModeManager>.instance.RegisterGameTypeFlow(new GameTypeFlowModel(
            new CupMatchFlowControllerFactory("ONLINE", 9),
            Names.GameTypeFlow.ONLINE,
            unlocked: false
        ));

        // No step can report failure, so SUCCESS is sent once all registrations have run.
        _CommandDone(SUCCESS);
    }
}
