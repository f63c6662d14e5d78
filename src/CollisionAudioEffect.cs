/*
 * Only for the mystery brick resource, adds a CollisionSoundBehaviour to the spawned brick's
 * GameObject and hands it 21 piano sample names. Other bricks are left alone. The effect completes
 * and finishes at once, leaving any sound to that behaviour.
 */
using UnityEngine;

public class CollisionAudioEffect : AbstractEffect, ISpawnedBrickInjectable {

    Brick _spawnedBrick;

    public CollisionAudioEffect() : base() {
	}

    public override AbstractEffect Clone() {
        return new CollisionAudioEffect();
    }

    public void SetSpawnedBrick(Brick brick) {
        _spawnedBrick = brick;
    }

    protected override void _Start() {

        if (_spawnedBrick.resourceId == "BRICK_MYSTERY_03") {
            // AddComponent adds a new component on every start, so starting twice for the same
            // brick attaches two behaviours.
            CollisionSoundBehaviour collisionSoundBehaviour = _spawnedBrick.gameObject.AddComponent<CollisionSoundBehaviour>();
            collisionSoundBehaviour.resources = new string[] { "SFX_BRICK_ROTATED_PIANO_1", "SFX_BRICK_ROTATED_PIANO_2", "SFX_BRICK_ROTATED_PIANO_3",
                                              "SFX_BRICK_ROTATED_PIANO_4", "SFX_BRICK_ROTATED_PIANO_5","SFX_BRICK_ROTATED_PIANO_6","SFX_BRICK_ROTATED_PIANO_7",
                                              "SFX_BRICK_ROTATED_PIANO_8","SFX_BRICK_ROTATED_PIANO_9","SFX_BRICK_ROTATED_PIANO_10","SFX_BRICK_ROTATED_PIANO_11",
                                              "SFX_BRICK_ROTATED_PIANO_12","SFX_BRICK_ROTATED_PIANO_13","SFX_BRICK_ROTATED_PIANO_14","SFX_BRICK_ROTATED_PIANO_15",
                                              "SFX_BRICK_ROTATED_PIANO_16","SFX_BRICK_ROTATED_PIANO_17","SFX_BRICK_ROTATED_PIANO_18","SFX_BRICK_ROTATED_PIANO_19",
                                              "SFX_BRICK_ROTATED_PIANO_20","SFX_BRICK_ROTATED_PIANO_21"
            };
        }
        _CompleteAndFinish();
    }
}
