/*
 * Builds the demo's local multiplayer Race world, with Easy, Normal and Pro entries, and appends
 * it to the list passed to the constructor. Easy and Normal share one backgrounds factory, and Pro
 * uses its own.
 */
using System.Collections.Generic;

public class InitDemoMultiplayerRaceModeCommand : AbstractCommand {
        private List<SelectModel> _localMultiPlayerWorlds;

        public InitDemoMultiplayerRaceModeCommand(List<SelectModel> localMultiPlayerWorlds) : base(null, null) {
            _localMultiPlayerWorlds = localMultiPlayerWorlds;
        }

        public override void Execute() {
            RaceGameModeFactory easyGameModeFactory = new MultiplayerRaceModeEasyFactory().Create();
            RaceGameModeFactory normalGameModeFactory = new MultiplayerRaceModeNormalFactory().Create();
            // Race backgrounds take two layers, one background and one foreground, where the
            // Puzzle world passes three.
            BackgroundsFactory backgroundsFactory = new BackgroundsFactory(typeof(RaceBackground), typeof(RaceForeground));
            BackgroundsFactory backgroundsProFactory = new BackgroundsFactory(typeof(RaceProBackground), typeof(RaceProForeground));

            WorldModel multiPlayerRaceModeWorldModel = new WorldModel("RACE", "MRW", "Race World", new List<SelectModel>() {
            new MultiplayerGameModeModel("RACE_EASY", "Race Easy", easyGameModeFactory, backgroundsFactory, "EASY", "MULTIPLAYER_RACE_EASY"),
                new MultiplayerGameModeModel("RACE_NORMAL", "Race Normal", normalGameModeFactory, backgroundsFactory, "NORMAL", "MULTIPLAYER_RACE_NORMAL"),
                new MultiplayerGameModeModel("RACE_PRO", "Race Pro", null, backgroundsProFactory, "PRO", "MULTIPLAYER_RACE_PRO")
            });
            // Adds to the caller's list by reference, and each call to Execute appends another
            // world.
            _localMultiPlayerWorlds.Add(multiPlayerRaceModeWorldModel);
        }
    }
