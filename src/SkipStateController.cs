/*
 * Acts as a pass-through state: on enable it switches the state machine to the configured next
 * state with no data. The flow controller must be a StateMachineFlowController.
 */
using UnityEngine;

public class SkipStateController : AbstractStateController {

    private string _nextState;

    public SkipStateController(string nextState) {
        _nextState = nextState;
    }

    public override void Enable (string prevStateName, object data)
    {
        base.Enable (prevStateName, data);

        ((StateMachineFlowController)_stateFlowController).stateMachine.ChangeState(_nextState, null);
    }
}
