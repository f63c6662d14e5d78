/*
 * Builds the local multiplayer Race world and appends it to the list passed to the constructor.
 * Easy and Normal are created through their factories' Create calls and share one two-layer
 * backgrounds factory.
 */
using System.Collections.Generic;

public class InitMultiplayerRaceModeCommand : AbstractCommand {
        private List<SelectModel> _localMultiPlayerWorlds;

        public InitMultiplayerRaceModeCommand(List<SelectModel> localMultiPlayerWorlds) : base(null, null) {
            _localMultiPlayerWorlds = localMultiPlayerWorlds;
        }

        public override void Execute() {
            RaceGameModeFactory easyGameModeFactory = new MultiplayerRaceModeEasyFactory().Create();
            RaceGameModeFactory normalGameModeFactory = new MultiplayerRaceModeNormalFactory().Create();
            BackgroundsFactory backgroundsFactory = new BackgroundsFactory(typeof(RaceBackground), typeof(RaceForeground));
            BackgroundsFactory backgroundsProFactory = new BackgroundsFactory(typeof(RaceProBackground), typeof(RaceProForeground));

            // The world lists two entries, Easy and Normal, each with an id, display name,
            // factories, difficulty tag and text key.
            WorldModel multiPlayerRaceModeWorldModel = new WorldModel("RACE", "MRW", "Race World", new List<SelectModel>() {
            new MultiplayerGameModeModel("RACE_EASY", "Race Easy", easyGameModeFactory, backgroundsFactory, "EASY", "MULTIPLAYER_RACE_EASY"),
                new MultiplayerGameModeModel("RACE_NORMAL", "Race Normal", normalGameModeFactory, backgroundsFactory, "NORMAL", "MULTIPLAYER_RACE_NORMAL")
            });
            // Appends to the caller's list by reference, and repeat calls append duplicates.
            _localMultiPlayerWorlds.Add(multiPlayerRaceModeWorldModel);
        }
    }
