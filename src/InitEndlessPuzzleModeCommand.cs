/*
 * Sets up the single-player leaderboard Puzzle world and appends it to the list passed to the
 * constructor. One endless puzzle game mode factory is configured field by field, then wrapped in
 * a one-entry world with a five-layer desert backgrounds factory.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitEndlessPuzzleModeCommand : AbstractCommand {
        private List<SelectModel> _singlePlayerLeaderboardWorlds;

        public InitEndlessPuzzleModeCommand(List<SelectModel> singlePlayerLeaderboardWorlds) : base(null, null) {
            _singlePlayerLeaderboardWorlds = singlePlayerLeaderboardWorlds;
        }

        public override void Execute() {
            // Only the UNDO spell is offered, through an invisible picker, and bricks come from a
            // random named picker.
            EndlessPuzzleGameModeFactory puzzleEasyGameModeFactory = new EndlessPuzzleGameModeFactory(1);
            puzzleEasyGameModeFactory.spellPickerFactory = new InvisibleSpellPickerFactory(new string[] { "UNDO" });
            puzzleEasyGameModeFactory.brickPickerFactory = new RandomNamedBrickPickerFactory();
            puzzleEasyGameModeFactory.dropSpeedControllerFactory = new DropSpeedControllerFactory(2f);
            // With both the max and min wind strength set to 0, the wind range collapses to zero.
            puzzleEasyGameModeFactory.windStrengthMax = 0f;
            puzzleEasyGameModeFactory.windStrengthMin = 0f;

            WorldModel singlePlayerLeaderboardPuzzleWorldModel = new WorldModel("PUZZLE", "LBP", "Puzzle Leaderboard World", new List<SelectModel>() {
                new SinglePlayerLeaderboardGameModeModel("LB_P", "Level 01", puzzleEasyGameModeFactory,
                    new BackgroundsFactory(typeof(DesertBackgroundEndlessSun), typeof(DesertEndlessBackground), typeof(DesertMultiplayerLaserBackground), typeof(DesertDistortionBackground), typeof(DesertForeground)))
            });
            // The caller's list gains this world, and each Execute adds another copy.
            _singlePlayerLeaderboardWorlds.Add(singlePlayerLeaderboardPuzzleWorldModel);
        }
    }
