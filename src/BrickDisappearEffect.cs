/*
 * Makes the injected brick disappear. On start it spawns an explosion particle on the brick's
 * layer, hides the brick's graphic and completes. Update, called from outside each frame, adds
 * elapsed time. After 0.7 seconds it removes the brick, drops it from the tower's parts and
 * finishes. A brick without a GameObject completes and finishes at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrickDisappearEffect : AbstractEffect, IBrickInjectable, ITowerInjectable, IUpdatable {
	const float _BRICK_DESTROY_DELAY = 0.7f;

	Brick _brick;
	Tower _tower;

	ParticleSystem _particle;
	float _timer;

	public BrickDisappearEffect(bool instantIn = false) : base(instantIn) {
	}
	
	public override AbstractEffect Clone() {
		return new BrickDisappearEffect(instant);
	}

	public void SetTower(Tower tower) { 
		_tower = tower;
	}
	
	public void SetBrick(Brick brick) {
		_brick = brick;
	}

	public void Update() {
		// The finished check makes the removal run once, and before Start the timer does not
		// advance.
		if (_started && !_finished) {
			_timer += Time.deltaTime;			

			if (_timer >= _BRICK_DESTROY_DELAY) {
                _brick.Remove(false);
                _tower.towerParts.Remove(_brick);
				
				_OnFinish();
			}
		}
	}
	
	protected override void _Start() {
		if (_brick.hasGameObject) {
			var particleObject = Singleton<ResourceManager>.instance.InstantiateByName("EXPLOSION_PARTICLE", _brick.globalPosition);		
			WBTools.SetLayerRecursively(particleObject, _brick.layer);
			_brick.HideGraphic();

			_timer = 0.0f;

			_OnComplete();
		}
		else {
			_CompleteAndFinish();
		}
	}
}
