/*
 * Loops a local, unsynced sound for the injected brick until that brick first collides or is
 * removed, then stops the sound and finishes. Both injector methods set the same field, so
 * whichever is called last wins.
 */
using UnityEngine;

public class CurrentBrickAudioEffect : AudioEffect, ISpawnedBrickInjectable, IBrickInjectable {
	protected Brick _brick;
	protected AbstractGamePlayController _gamePlayController;

	public CurrentBrickAudioEffect(string resourceName, float volume = 1.0f, float delay = 0.0f,
	                              float pitch = 1.0f, bool waitOnComplete = true, bool instant = true) : base(resourceName, volume, delay, pitch, true, waitOnComplete, instant, false) {
	}

	protected override void _Cleanup() {
		_RemoveEventListeners();

		// The finished check also covers a missing controller, because AudioEffect finishes at
		// once when PlaySfx returns none.
		if(_started && !_finished) {
			_audioController.Stop();
		}

		base._Cleanup();
	}

	public void SetSpawnedBrick(Brick brick) {
		_brick = brick;
	}

	public void SetBrick(Brick brick) {
		_brick = brick;
	}

	public override AbstractEffect Clone () {
		return new CurrentBrickAudioEffect(_resourceName, _volume, _delay, _pitch, _waitOnComplete, instant);
	}

	protected override void _Start() {
		base._Start();

		_brick.collisionEnter += _HandleBrickCollisionEnter;
		_brick.remove += _HandleBrickRemoved;
	}

	protected void _Stop() {
		if(_audioController != null) {
			_audioController.Stop();
		}
		
		_OnFinish();
	}

	protected void _RemoveEventListeners() {
		if (_brick != null) {
			_brick.collisionEnter -= _HandleBrickCollisionEnter;
			_brick.remove -= _HandleBrickRemoved;
		}	
	}

	void _HandleBrickRemoved(WorldObject worldObject) {
		// Listeners are removed first, so a second event cannot stop and finish the effect again.
		_RemoveEventListeners();
		_Stop();
	}

	void _HandleBrickCollisionEnter(Brick brick, Collision2D collision2D) {
		_RemoveEventListeners();
		_Stop();
	}
}
