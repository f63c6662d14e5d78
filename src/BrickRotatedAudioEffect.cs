/*
 * Plays the rotate sound at a pitch drawn between 0.8 and 1.2 when the effect is constructed, so
 * each Clone gets a new pitch. For the mystery brick it swaps in a random piano sample at pitch 1.
 */
using UnityEngine;

public class BrickRotatedAudioEffect : AudioEffect, IRotatedBrickInjectable {
	Brick _rotatedBrick;

	public BrickRotatedAudioEffect() : base("SFX_BRICK_ROTATE", 1.0f, 0, Random.Range(0.8f, 1.2f)) {
	}

	public override AbstractEffect Clone() {
		return new BrickRotatedAudioEffect();
	}
	
    public void SetRotatedBrick (Brick brick) {
		_rotatedBrick = brick;
	}

	protected override void _Start() {
        if (_rotatedBrick.resourceId == "BRICK_MYSTERY_03") {
            // Picks 1 to 23, since the integer max is exclusive.
            int randindex = Random.Range(1, 24);
            _resourceName = "SFX_BRICK_ROTATED_PIANO_" + randindex;
            _pitch = 1;
        }

        base._Start();
	}
}
