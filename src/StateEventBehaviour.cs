using UnityEngine;

public class StateEventBehaviour : StateMachineBehaviour
{
	public string stateEnterEventName;

	private Animator _cachedAnimator;
	private StateEventHandler _cachedStateEventHandler;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Re-fetches the handler only when a different animator enters, since one behaviour asset
		// can serve several animators.
		if(_cachedAnimator != animator)
		{
			_cachedAnimator = animator;
			_cachedStateEventHandler = animator.gameObject.GetComponent<StateEventHandler>();
		}

		// A missing handler or empty event name makes entering the state a no-op.
		if(_cachedStateEventHandler != null
			&& !string.IsNullOrEmpty(stateEnterEventName))
		{
			_cachedStateEventHandler.EnterState(stateEnterEventName);
		}
	}
}
