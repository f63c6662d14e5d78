/*
 * Loops a sound until all its dependee effects have reported, then stops it and finishes. Each
 * dependee is watched on complete, or on finish when dependantOnFinish is set. It is removed from
 * the list when it reports, and the sound stops once the list is empty. Clone copies settings but
 * no dependees, so they must be added again with AddDependeeEffect.
 */
using System.Collections.Generic;
using UnityEngine;

public class DependentLoopingAudioEffect : AudioEffect, IDependentEffect {	
	public List<AbstractEffect> dependeeEffects { get; private set; }

	bool _dependantOnFinish;

	Brick _placedBrick;

	/// <summary>
	/// This constructor passes syncOnline false, while the one without a dependee keeps the base
	/// default.
	/// </summary>
	public DependentLoopingAudioEffect(AbstractEffect dependeeEffect, string resourceName, float volume = 1.0f, float delay = 0.0f,
	                              float pitch = 1.0f, bool waitOnComplete = false, bool instant = false, bool dependantOnFinish = false) : base(resourceName, 
	                                                                      volume, delay, pitch, true, waitOnComplete, instant, false) {
		
		_dependantOnFinish = dependantOnFinish;
		
		dependeeEffects = new List<AbstractEffect>();
		AddDependeeEffect(dependeeEffect);
	}
	
	public DependentLoopingAudioEffect(string resourceName, float volume = 1.0f, float delay = 0.0f,
	                                   float pitch = 1.0f, bool waitOnComplete = false, bool instant = false, bool dependantOnFinish = false) : base(resourceName, volume, delay, pitch, true, waitOnComplete, instant) {
		_dependantOnFinish = dependantOnFinish;
		
		dependeeEffects = new List<AbstractEffect>();
	}

	protected override void _Cleanup() {
		if(_started && !_finished && _audioController != null) {
			_audioController.Stop();
		}

		base._Cleanup();

		foreach(AbstractEffect effect in dependeeEffects) {
			// Both events are unsubscribed because the one used depends on dependantOnFinish.
			effect.finish -= _HandleComplete;
			effect.complete -= _HandleComplete;
		}
	}

	public void AddDependeeEffect(AbstractEffect effect) {
		dependeeEffects.Add(effect);

		if(_dependantOnFinish) {
			effect.finish += _HandleComplete;
		}
		else {
			effect.complete += _HandleComplete;
		}
	}

	public override AbstractEffect Clone() {
		return new DependentLoopingAudioEffect(_resourceName, _volume, _delay, _pitch, _waitOnComplete, instant, _dependantOnFinish);
	}

	protected override void _Start() {
		base._Start();
	}

	protected void _Stop() {
		if(_audioController != null) {
			_audioController.Stop();
		}

		_OnFinish();
	}

	void _HandleComplete(AbstractEffect effect) {
		effect.complete -= _HandleComplete;
		effect.finish -= _HandleComplete;
		
		dependeeEffects.Remove(effect);
		
		// Example: with dependees A and B, A reporting leaves one, and the sound plays on. B
		// reporting empties the list and stops it. If no dependee is ever added, nothing reaches
		// this check.
		if(dependeeEffects.Count == 0) {
			_Stop();
		}
	}
}
