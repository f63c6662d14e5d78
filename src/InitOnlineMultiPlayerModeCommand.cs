using System.Collections.Generic;

/// <summary>
/// Fills the online multiplayer list with the same race, survival and puzzle worlds as local play,
/// each with its own mode models. The local list gets nothing more.
/// </summary>
public class InitOnlineMultiPlayerModeCommand : AbstractCommand {
        private List<SelectModel> _onlineMultiPlayerWorlds;

        public InitOnlineMultiPlayerModeCommand(List<SelectModel> localMultiPlayerWorlds, List<SelectModel> onlineMultiPlayerWorlds) : base(null, null) {
            _onlineMultiPlayerWorlds = onlineMultiPlayerWorlds;
        }

        public override void Execute() {
            new InitMultiplayerRaceModeCommand(_onlineMultiPlayerWorlds).Execute();
            new InitMultiplayerSurvivalModeCommand(_onlineMultiPlayerWorlds).Execute();
            new InitMultiPlayerPuzzleModeCommand(_onlineMultiPlayerWorlds).Execute();
        }
    }
