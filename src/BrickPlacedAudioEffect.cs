/*
 * Picks a placement sound for the injected placed brick and plays it through an inner audio
 * effect. The checks run in order: the mystery brick resource, then the large, auto-build and ice
 * modifiers, else a generic sound. The effect completes right after starting the inner effect. It
 * finishes when that effect finishes, dropping its subscription first.
 */
using UnityEngine;

public class BrickPlacedAudioEffect : AbstractEffect, IPlacedBrickInjectable {
	Brick _placedBrick;

	AudioEffect _audioEffect;

	public BrickPlacedAudioEffect() : base() {
	}

	protected override void _Cleanup() {
		_CleanupAudioEffect();
	}

	void _CleanupAudioEffect() {
		if(_audioEffect != null) {
			_audioEffect.finish -= _HandleAudioFinished;
			_audioEffect.Cleanup();
		}
	}

	public override AbstractEffect Clone() {
		return new BrickPlacedAudioEffect();
	}
	
    public void SetPlacedBrick (Brick brick) {
		_placedBrick = brick;
	}
	
	protected override void _Start() {
        _audioEffect = null;
        if (_placedBrick.resourceId == "BRICK_MYSTERY_03") {
            // The local random effects here use volume 1, no delay and a pitch between 0.95 and
            // 1.05.
            _audioEffect = new LocalRandomAudioEffect(new string[] {"SFX_BRICK_PLACED_PIANO_1", "SFX_BRICK_PLACED_PIANO_2", "SFX_BRICK_PLACED_PIANO_3"}, 1, 0, 0.95f, 1.05f);
        }
        else if(_placedBrick.HasModifier<LargeBrickModifier>()) {
            _audioEffect = new LocalAudioEffect("SFX_BRICK_PLACED_HEAVY");
        }
        else if (_placedBrick.HasModifier<AutoBuildBrickModifier>()) {
            _audioEffect = new LocalRandomAudioEffect(new string[] { "SFX_BRICK_PLACED_AUTO_1", "SFX_BRICK_PLACED_AUTO_2", "SFX_BRICK_PLACED_AUTO_3", "SFX_BRICK_PLACED_AUTO_4", "SFX_BRICK_PLACED_AUTO_5" }, 1, 0, 0.95f, 1.05f);
        }
        else if (_placedBrick.HasModifier<IceBrickModifier>()) {
            _audioEffect = new LocalRandomAudioEffect(new string[] { "SFX_BRICK_PLACED_ICE_1", "SFX_BRICK_PLACED_ICE_2", "SFX_BRICK_PLACED_ICE_3", "SFX_BRICK_PLACED_ICE_4" }, 1, 0, 0.95f, 1.05f);
        }
        else {
            _audioEffect = new LocalAudioEffect("SFX_BRICK_PLACED_");
            // Integer Random.Range excludes the max, so this is 1, 2 or 3.
            int selcet = Random.Range(1,4);
            // When a sample for the brick pack exists, it plays as an extra sound alongside the
            // generic one, and its finish is not awaited.
            if(Singleton<ResourceManager>.instance.ResourceExists("SFX_BRICK_PLACED_"+ _placedBrick.brickPack + selcet)) {
                new LocalAudioEffect("SFX_BRICK_PLACED_"+ _placedBrick.brickPack + selcet).Start();
            }

        }  

		
		// Subscribed before Start because an AudioEffect that gets no controller finishes inside
		// Start itself.
		_audioEffect.finish += _HandleAudioFinished;
		_audioEffect.Start();

		_OnComplete();
	}

	void _HandleAudioFinished(AbstractEffect effect) {
		_CleanupAudioEffect();
		
		_OnFinish();
	}
}
