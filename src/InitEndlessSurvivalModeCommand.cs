/*
 * Sets up the single-player leaderboard Survival world and appends it to the list passed to the
 * constructor. One endless survival factory is configured with starting health, instant spells,
 * random bricks, drop speed, floor and a world curse spawner, then wrapped in a one-entry world.
 */
using System.Collections.Generic;

public class InitEndlessSurvivalModeCommand : AbstractCommand {
        private List<SelectModel> _singlePlayerLeaderboardWorlds;

        public InitEndlessSurvivalModeCommand(List<SelectModel> singlePlayerLeaderboardWorlds) : base(null, null) {
            _singlePlayerLeaderboardWorlds = singlePlayerLeaderboardWorlds;
        }

        public override void Execute() {
            // Health comes from Settings.game.maxHealth at the moment Execute runs, not at
            // construction.
            EndlessSurvivalGameModeFactory endlessSurvivalGameModeFactory = new EndlessSurvivalGameModeFactory(Settings.game.maxHealth);
            // The three spell names are handed to an instant picker. The puzzle world uses an
            // invisible picker instead.
            endlessSurvivalGameModeFactory.spellPickerFactory = new InstantSpellPickerFactory(new string[] { "IVY", "MINIBASE", "PETRIFY" });
            endlessSurvivalGameModeFactory.brickPickerFactory = new RandomNamedBrickPickerFactory();
            endlessSurvivalGameModeFactory.dropSpeedControllerFactory = new DropSpeedControllerFactory(4f);
            endlessSurvivalGameModeFactory.floorFactory = new FloorFactory("FLOOR_LWS", 12.5f);
            // The curse spawner factory comes from a shared helper rather than being built inline.
            endlessSurvivalGameModeFactory.worldCurseSpawnerFactory = SharedAgonyLeaderboardHelper.CreateSharedAgony();

            WorldModel singlePlayerLeaderboardSurvivalWorldModel = new WorldModel("SURVIVAL", "LBW", "Survival Leaderboard World", new List<SelectModel>() {
                new SinglePlayerLeaderboardGameModeModel("LB_S", "Level 01", endlessSurvivalGameModeFactory,
                    new BackgroundsFactory(typeof(SurvivalBackground), typeof(MistForeground)))
            });
            // Appends to the caller's list, and repeat calls append again.
            _singlePlayerLeaderboardWorlds.Add(singlePlayerLeaderboardSurvivalWorldModel);
        }
    }
