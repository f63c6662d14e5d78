/*
 * Execute builds one world holding an easy and a normal survival mode, each made from its own
 * factory's Create result. Both modes share a single background factory. The world is appended to
 * the list passed to the constructor; that list is held by reference, so the caller sees the
 * addition.
 */
using System.Collections.Generic;

/// <summary>
/// The full survival world: Easy and Normal, as the full race world.
/// </summary>
public class InitMultiplayerSurvivalModeCommand : AbstractCommand {
        private List<SelectModel> _localMultiPlayerWorlds;

        public InitMultiplayerSurvivalModeCommand(List<SelectModel> localMultiPlayerWorlds) : base(null, null) {
            _localMultiPlayerWorlds = localMultiPlayerWorlds;
        }

        public override void Execute() {
            SurvivalGameModeFactory easyGameModeFactory = new MultiplayerSurvivalModeEasyFactory().Create();
            SurvivalGameModeFactory normalGameModeFactory = new MultiplayerSurvivalModeNormalFactory().Create();
            BackgroundsFactory backgroundsFactory = new BackgroundsFactory(typeof(SurvivalBackground), typeof(MistForeground));

            // Unlike the single-player worlds, no final number argument is passed to WorldModel
            // here.
            WorldModel multiPlayerSurvivalModeWorldModel = new WorldModel("SURVIVAL", "MSW", "Survival World", new List<SelectModel>() {
            new MultiplayerGameModeModel("SURVIVAL_EASY", "Survival Easy", easyGameModeFactory, backgroundsFactory, "EASY", "MULTIPLAYER_SURVIVAL_EASY"),
                new MultiplayerGameModeModel("SURVIVAL_NORMAL", "Survival Normal", normalGameModeFactory, backgroundsFactory, "NORMAL", "MULTIPLAYER_SURVIVAL_NORMAL")
            });
            _localMultiPlayerWorlds.Add(multiPlayerSurvivalModeWorldModel);
        }
    }
