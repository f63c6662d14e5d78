/*
 * Plays one Animator state and turns named animation events into the effect's complete and finish
 * signals. _Start finds the AnimationEventHandler on the animator's GameObject, subscribes to it
 * and plays the state; the handler then calls back with event names. The subscription is dropped
 * when the finish event arrives, or on cleanup.
 */
using System;
using UnityEngine;

public class AnimationEffect : AbstractEffect {
	private Animator _animator;
	private string _stateName;
	private string _completeEventName;
	private string _finishEventName;

	private AnimationEventHandler _animationEventHandler;

	/// <summary>
	/// Calls the base defaults, so instant is false and there is no target.
	/// </summary>
	public AnimationEffect(Animator animator, string stateName, string completeEventName,
	                     string finishEventName = null) {
		_animator = animator;
		_stateName = stateName;
		_completeEventName = completeEventName;

		// With no finish event name, one event both completes and finishes the effect, and
		// complete is raised first because it is checked first.
		if(string.IsNullOrEmpty(finishEventName)) {
			finishEventName = _completeEventName;
		}
		
		_finishEventName = finishEventName;
	}

	protected override void _Cleanup() {
		if (_animationEventHandler != null) {
			_animationEventHandler.animationEvent -= _HandleAnimationEvent;
		}
	}

	public override AbstractEffect Clone() {
		// The finish event name is passed on, so a clone finishes on the same event.
		return new AnimationEffect(_animator, _stateName, _completeEventName, _finishEventName);
	}

	protected override void _Start() {
		_animationEventHandler = _animator.gameObject.GetComponent<AnimationEventHandler>();
		if(_animationEventHandler == null) {
			throw new Exception("The animated gameobject does not contain an AnimationEventHandler");
		}

		_animationEventHandler.animationEvent += _HandleAnimationEvent;

		_animator.Play(_stateName);
	}

	private void _HandleAnimationEvent(string eventName) {
		if(eventName == _completeEventName) {
			_OnComplete();
		}

		if(eventName == _finishEventName) {
			// Unsubscribing before finishing keeps later events from this handler from raising the
			// signals again.
			_animationEventHandler.animationEvent -= _HandleAnimationEvent;
			_OnFinish();
		}
	}
}
