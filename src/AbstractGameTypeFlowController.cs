/*
 * Base for the post-game flow of a game type. Every hook is an empty virtual except
 * CreateGameInfoPopup, which by default builds a GameInfoPopup from the mode and the startup
 * players.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractGameTypeFlowController : IUpdatable {
    /// <summary>
    /// Defaults to true; a subclass may turn it off.
    /// </summary>
    public bool allowRetry = true;

    public AbstractGameTypeFlowController() {
        
    }

    public virtual void Init() {

    }

    public virtual void SetGameController(AbstractGameController gameController) {

    }

    public virtual BasePopup CreateGameInfoPopup(GameModeModel gameModeModel, List<NetPlayerAtStartup> netplayersAtStartup) {
        return new GameInfoPopup(gameModeModel, netplayersAtStartup);
    }

    public virtual void ShowEndFlow(List<AbstractGameController> gameControllers) {
    }

    public virtual void FadeOutComplete() {
    }

    public virtual void Update() {
    }
}
