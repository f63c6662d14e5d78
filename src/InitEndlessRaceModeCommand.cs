/*
 * Sets up the single-player leaderboard Race world, with one endless race entry, and appends it to
 * the list passed to the constructor. The factory's drop speed, speed cap and floor are set before
 * it is wrapped with a five-layer race backgrounds factory.
 */
using System.Collections.Generic;

public class InitEndlessRaceModeCommand : AbstractCommand {
        private List<SelectModel> _singlePlayerLeaderboardWorlds;

        public InitEndlessRaceModeCommand(List<SelectModel> singlePlayerLeaderboardWorlds) : base(null, null) {
            _singlePlayerLeaderboardWorlds = singlePlayerLeaderboardWorlds;
        }

        public override void Execute() {
            var raceEndlessGameModeFactory = new EndlessRaceGameModeFactory();
            raceEndlessGameModeFactory.brickPickerFactory = new RandomNamedBrickPickerFactory();
            raceEndlessGameModeFactory.dropSpeedControllerFactory = new DropSpeedControllerFactory(4f);
            // The cap is set on the controller factory created on the line above, so the two lines
            // must stay in this order.
            raceEndlessGameModeFactory.dropSpeedControllerFactory.maxSpeed = 15f;
            // Floor key FLOOR_RACE_ENDLESS with a value of 12.5.
            raceEndlessGameModeFactory.floorFactory = new FloorFactory("FLOOR_RACE_ENDLESS", 12.5f);

            WorldModel singlePlayerLeaderboardRaceWorldModel = new WorldModel("RACE", "LBRW", "Race Leaderboard World", new List<SelectModel>() {
                new SinglePlayerLeaderboardGameModeModel("LB_R", "Level 01", raceEndlessGameModeFactory,
                    new BackgroundsFactory(typeof(RaceEndlessGradientBackground), typeof(PerspectiveCloudsBackground), typeof(RaceEndlessBackground), typeof(FinishLineEndlessRaceBackground), typeof(RaceForeground)))
            });
            // The world is appended to the caller's list by reference.
            _singlePlayerLeaderboardWorlds.Add(singlePlayerLeaderboardRaceWorldModel);
        }
    }
