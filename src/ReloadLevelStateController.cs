/*
 * Sends control straight on to GAME with the same data it received, so the game state starts over
 * with that data.
 */
using UnityEngine;

public class ReloadLevelStateController : AbstractStateController {

  public ReloadLevelStateController() {

  }

  public override void Enable(string prevStateName, object data = null) {
    base.Enable(prevStateName, data);

    Singleton<StateManager>.instance.ChangeState("GAME", data);
  }
}
