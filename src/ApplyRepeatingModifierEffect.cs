/// <summary>
/// Applies a fresh clone of the modifier to the current brick and then to later spawned bricks
/// until the repeat count runs out. It subscribes to the LocalGamePlayController's spawn, replace,
/// place and lose events as soon as the controller is injected. The effect completes right after
/// Start. It finishes only when a brick is placed, or lost while not physical, with no repeats
/// left. A forced replacement gives one repeat back, and the spawn after any replacement is
/// skipped.
/// </summary>
public class ApplyRepeatingModifierEffect : ApplyModifierEffect, ILocalGameInjectable {
	LocalGamePlayController _localGamePlayController;

	int _repeatCount;

	bool _ignoreNextBrick;

	public ApplyRepeatingModifierEffect(AbstractBrickModifier modifier, int repeatCountIn, bool allowMultiple = true,
	                                    bool instantIn = false, string targetIn = null) : base(modifier, allowMultiple, instantIn, targetIn) {
		_repeatCount = repeatCountIn;
	}

	protected override void _Cleanup() {
		base._Cleanup();
		
		if (_localGamePlayController != null) {
			_localGamePlayController.spawnBrick -= _HandleBrickSpawned;
			_localGamePlayController.replaceBrick -= _HandleBrickReplaced;
			_localGamePlayController.placeBrick -= _HandleBrickPlaced;
			_localGamePlayController.loseBrick -= _HandleBrickLost;
		}
	}

	public void SetLocalGamePlayController(LocalGamePlayController localGamePlayController) {
		_localGamePlayController = localGamePlayController;
		_localGamePlayController.spawnBrick += _HandleBrickSpawned;
		_localGamePlayController.replaceBrick += _HandleBrickReplaced;
		_localGamePlayController.placeBrick += _HandleBrickPlaced;
		_localGamePlayController.loseBrick += _HandleBrickLost;
	}
	
	public override AbstractEffect Clone() {
		return new ApplyRepeatingModifierEffect(_modifier.Clone(), _repeatCount, _allowMultiple, instant, target);
	}
	
	public override string ToString() {
		return string.Format("ApplyRepeatingModifierEffect[{0}]", _modifier);
	}
	
	protected override void _Start() {
		_brick = _effectPipe.GetObject<Brick>("BRICK");
		
		// Example with a repeat count of 3: Start uses one on the current brick, leaving 2. Two
		// later spawns use the rest, leaving 0, and the next placement finishes the effect.
		_ApplyNextModifier(_brick);
		_OnComplete();
	}

	/// <summary>
	/// Each call spends one repeat even when brick is null, and does nothing once the count is
	/// zero.
	/// </summary>
	private void _ApplyNextModifier(Brick brick) {
		if (_repeatCount > 0) {
			_repeatCount--;

			if (brick != null) {
				// A new clone each time gives every brick its own modifier instance.
				var clone = _modifier.Clone();
				_ApplyModifier(brick, clone);
			}
		}
	}
	
	/// <summary>
	/// Only unsubscribes: unlike the base, a modifier completing does not end this effect, whose
	/// end is driven by brick events.
	/// </summary>
	protected override void _HandleModifierApplied(AbstractBrickModifier modifier) {
		modifier.complete -= _HandleModifierApplied;
	}

	private void _CheckFinished() {
		if (_repeatCount == 0) {
			_OnFinish();
		}
	}
	
	void _HandleBrickSpawned(Brick brick) {
		if (!_ignoreNextBrick && brick.hasGameObject) {		
			_ApplyNextModifier(brick);
		}

		// Reset on every spawn, so the flag set by a replacement skips only the next spawn.
		_ignoreNextBrick = false;
	}
	
	void _HandleBrickReplaced(Brick brick, bool forced) {
		// Only forced replacements add a repeat back, but every replacement sets the skip flag.
		if (forced) {
			_repeatCount++;
		}
		
		_ignoreNextBrick = true;
	}
	
	void _HandleBrickPlaced(Brick brick) {
		_CheckFinished();
	}
	
	void _HandleBrickLost(Brick brick) {
		// A brick lost while not physical counts as placed, so it can finish the effect too.
		if (!brick.physical) {
			_HandleBrickPlaced (brick);
		}
	}
}
