/*
 * Builds the demo's local multiplayer Survival world, with Easy, Normal and Pro entries, and
 * appends it to the list passed to the constructor. Easy and Normal share one backgrounds factory,
 * and Pro gets a second one.
 */
using System.Collections.Generic;

public class InitDemoMultiplayerSurvivalModeCommand : AbstractCommand {
        private List<SelectModel> _localMultiPlayerWorlds;

        public InitDemoMultiplayerSurvivalModeCommand(List<SelectModel> localMultiPlayerWorlds) : base(null, null) {
            _localMultiPlayerWorlds = localMultiPlayerWorlds;
        }

        public override void Execute() {
            SurvivalGameModeFactory easyGameModeFactory = new MultiplayerSurvivalModeEasyFactory().Create();
            SurvivalGameModeFactory normalGameModeFactory = new MultiplayerSurvivalModeNormalFactory().Create();
            // Both backgrounds factories end with MistForeground and differ only in their
            // background type.
            BackgroundsFactory backgroundsFactory = new BackgroundsFactory(typeof(SurvivalBackground), typeof(MistForeground));
            BackgroundsFactory backgroundsProFactory = new BackgroundsFactory(typeof(SurvivalProBackground), typeof(MistForeground));

            WorldModel multiPlayerSurvivalModeWorldModel = new WorldModel("SURVIVAL", "MSW", "Survival World", new List<SelectModel>() {
            new MultiplayerGameModeModel("SURVIVAL_EASY", "Survival Easy", easyGameModeFactory, backgroundsFactory, "EASY", "MULTIPLAYER_SURVIVAL_EASY"),
                new MultiplayerGameModeModel("SURVIVAL_NORMAL", "Survival Normal", normalGameModeFactory, backgroundsFactory, "NORMAL", "MULTIPLAYER_SURVIVAL_NORMAL"),
                new MultiplayerGameModeModel("SURVIVAL_PRO", "Survival Pro", null, backgroundsProFactory, "PRO", "MULTIPLAYER_SURVIVAL_PRO")
            });
            // The world lands in the caller's list by reference, and repeated calls append
            // duplicates.
            _localMultiPlayerWorlds.Add(multiPlayerSurvivalModeWorldModel);
        }
    }
