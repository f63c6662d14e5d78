/*
 * Online single matches get no end flow here: ShowEndFlow does nothing, and finished stays false.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleOnlineMatchFlowController : AbstractMultiplayerGameTypeFlowController {
    public SingleOnlineMatchFlowController() {
        
    }

    public override void ShowEndFlow(List<AbstractGameController> gameControllers) {
    }
    
}
