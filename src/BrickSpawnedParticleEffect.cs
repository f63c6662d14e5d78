/*
 * Spawns a poof particle at the spawned brick's position, then completes and finishes in the same
 * call.
 */
using UnityEngine;

public class BrickSpawnedParticleEffect : AbstractEffect, ISpawnedBrickInjectable {
	Brick _spawnedBrick;

	public BrickSpawnedParticleEffect(bool instantIn= false) : base(instantIn) {
	}

	public override AbstractEffect Clone() {
		return new BrickSpawnedParticleEffect(instant);
	}

	public void SetSpawnedBrick(Brick brick) {
		_spawnedBrick = brick;
	}

    protected override void _Start() {
        GameObject spawnPoofParticleObject = Singleton<ResourceManager>.instance.InstantiateByName("BRICK_SPAWN_POOF", _spawnedBrick.globalPosition);
        // The layer is copied only when the brick has a GameObject; otherwise the particle keeps
        // its own.
        if (_spawnedBrick.hasGameObject) {
            WBTools.SetLayerRecursively(spawnPoofParticleObject, _spawnedBrick.layer);
        }

		_CompleteAndFinish();
	}
}
