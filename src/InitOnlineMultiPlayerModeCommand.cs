using System.Collections.Generic;

/// <summary>
/// Fills the online multiplayer list with the local race, survival and puzzle worlds themselves:
/// an online client looks the host's mode up by id across all game types and finds the local
/// model first, and the cup flow compares that model and its world by reference with the online
/// list's, so both lists hold the same models.
/// </summary>
public class InitOnlineMultiPlayerModeCommand : AbstractCommand {
        private List<SelectModel> _localMultiPlayerWorlds;
        private List<SelectModel> _onlineMultiPlayerWorlds;

        public InitOnlineMultiPlayerModeCommand(List<SelectModel> localMultiPlayerWorlds, List<SelectModel> onlineMultiPlayerWorlds) : base(null, null) {
            _localMultiPlayerWorlds = localMultiPlayerWorlds;
            _onlineMultiPlayerWorlds = onlineMultiPlayerWorlds;
        }

        public override void Execute() {
            _onlineMultiPlayerWorlds.AddRange(_localMultiPlayerWorlds);
        }
    }
