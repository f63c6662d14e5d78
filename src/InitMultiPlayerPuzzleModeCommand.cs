/*
 * Builds the local multiplayer Puzzle world, with Easy, Normal and Pro entries, and appends it to
 * the list given to the constructor. Each difficulty has its own factory object that yields a game
 * mode factory through Create. Easy and Normal share one desert backgrounds factory, and Pro uses
 * a second one built on the Pro sun and background.
 */
using System.Collections.Generic;

public class InitMultiPlayerPuzzleModeCommand : AbstractCommand {
        private List<SelectModel> _localMultiPlayerWorlds;

        public InitMultiPlayerPuzzleModeCommand(List<SelectModel> localMultiPlayerWorlds) : base(null, null) {
            _localMultiPlayerWorlds = localMultiPlayerWorlds;
        }

        public override void Execute() {
            PuzzleGameModeFactory easyGameModeFactory = new MultiplayerPuzzleModeEasyFactory().Create();
            PuzzleGameModeFactory normalGameModeFactory = new MultiplayerPuzzleModeNormalFactory().Create();
            // Pro gets a game mode factory of its own here, created the same way as Easy and
            // Normal.
            PuzzleGameModeFactory proGameModeFactory = new MultiplayerPuzzleModeProFactory().Create();
            BackgroundsFactory backgroundsFactory = new BackgroundsFactory(typeof(DesertBackgroundSun), typeof(DesertBackground), typeof(DesertForeground));
            BackgroundsFactory backgroundsProFactory = new BackgroundsFactory(typeof(DesertProBackgroundSun), typeof(DesertProBackground), typeof(DesertForeground));

            // Each entry carries an id, a display name, its factories, a difficulty tag and a text
            // key.
            WorldModel multiPlayerPuzzleModeWorldModel = new WorldModel("PUZZLE", "MPW", "Puzzle World", new List<SelectModel>() {
            new MultiplayerGameModeModel("PUZZLE_EASY", "Puzzle Easy", easyGameModeFactory, backgroundsFactory, "EASY", "MULTIPLAYER_PUZZLE_EASY"),
                new MultiplayerGameModeModel("PUZZLE_NORMAL", "Puzzle Normal", normalGameModeFactory, backgroundsFactory, "NORMAL", "MULTIPLAYER_PUZZLE_NORMAL"),
                new MultiplayerGameModeModel("PUZZLE_PRO", "Puzzle Pro", proGameModeFactory, backgroundsProFactory, "PRO", "MULTIPLAYER_PUZZLE_PRO")
            });
            // The world is added to the caller's list by reference, and each Execute appends one
            // more.
            _localMultiPlayerWorlds.Add(multiPlayerPuzzleModeWorldModel);
        }
    }
