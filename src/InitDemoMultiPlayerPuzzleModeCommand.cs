/*
 * Builds the demo's local multiplayer Puzzle world, with Easy, Normal and Pro entries, and appends
 * it to the list given to the constructor. Easy and Normal share one three-layer desert
 * backgrounds factory, and Pro gets its own.
 */
using System.Collections.Generic;

public class InitDemoMultiPlayerPuzzleModeCommand : AbstractCommand {
        private List<SelectModel> _localMultiPlayerWorlds;

        public InitDemoMultiPlayerPuzzleModeCommand(List<SelectModel> localMultiPlayerWorlds) : base(null, null) {
            _localMultiPlayerWorlds = localMultiPlayerWorlds;
        }

        public override void Execute() {
            // Each difficulty factory is used only to produce its game mode factory through
            // Create. The Pro entry below receives null in that slot.
            PuzzleGameModeFactory easyGameModeFactory = new MultiplayerPuzzleModeEasyFactory().Create();
            PuzzleGameModeFactory normalGameModeFactory = new MultiplayerPuzzleModeNormalFactory().Create();
            BackgroundsFactory backgroundsFactory = new BackgroundsFactory(typeof(DesertBackgroundSun), typeof(DesertBackground), typeof(DesertForeground));
            BackgroundsFactory backgroundsProFactory = new BackgroundsFactory(typeof(DesertProBackgroundSun), typeof(DesertProBackground), typeof(DesertForeground));

            WorldModel multiPlayerPuzzleModeWorldModel = new WorldModel("PUZZLE", "MPW", "Puzzle World", new List<SelectModel>() {
            new MultiplayerGameModeModel("PUZZLE_EASY", "Puzzle Easy", easyGameModeFactory, backgroundsFactory, "EASY", "MULTIPLAYER_PUZZLE_EASY"),
                new MultiplayerGameModeModel("PUZZLE_NORMAL", "Puzzle Normal", normalGameModeFactory, backgroundsFactory, "NORMAL", "MULTIPLAYER_PUZZLE_NORMAL"),
                new MultiplayerGameModeModel("PUZZLE_PRO", "Puzzle Pro", null, backgroundsProFactory, "PRO", "MULTIPLAYER_PUZZLE_PRO")
            });
            // The list is held by reference, so the caller's list gains this world, and running
            // Execute twice adds two separate worlds.
            _localMultiPlayerWorlds.Add(multiPlayerPuzzleModeWorldModel);
        }
    }
