/*
 * Attaches a brick modifier to the brick that the injected EffectPipe holds under "BRICK" and ties
 * the effect's end to that modifier. The effect pipe, game controller and world id come in through
 * setters and must be set before Start. When the modifier raises complete, the effect completes
 * and finishes. It does both at once when there is no brick or a duplicate modifier is refused.
 */
using System.Reflection;

public class ApplyModifierEffect : AbstractEffect, IEffectPipeInjectable, IGameControllerInjectable, IWorldIdInjectable {
	protected EffectPipe _effectPipe;
	protected Brick _brick;

	protected AbstractBrickModifier _modifier;
	protected AbstractGameController _gameController;
	protected bool _allowMultiple;

	private int _worldID;

	public ApplyModifierEffect(AbstractBrickModifier modifier, bool allowMultiple = true,
	                           bool instantIn = false, string targetIn = null) : base(instantIn, targetIn) {
		_modifier = modifier;
		_allowMultiple = allowMultiple;
	}

	protected override void _Cleanup() {
		if(_modifier != null) {
			_modifier.complete -= _HandleModifierApplied;
		}
	}

	public void SetEffectPipe(EffectPipe effectPipe) {
		_effectPipe = effectPipe;
	}

	public void SetGameController(AbstractGameController gameController) {
		_gameController = gameController;
	}

    public void SetWorldId(int worldID) {
        _worldID = worldID;    
    }

	public override AbstractEffect Clone() {
		return new ApplyModifierEffect(_modifier.Clone(), _allowMultiple, instant, target);
	}

	public override string ToString() {
		return string.Format("ApplyModifierEffect[{0}]", _modifier);
	}

	protected override void _Start() {
		_brick = _effectPipe.GetObject<Brick>("BRICK");
		if(_brick != null) {
            // Modifiers that accept a world id receive this effect's id before they are applied.
            if(_modifier is IWorldIdInjectable) {
                ((IWorldIdInjectable)_modifier).SetWorldId(_worldID);
            }
			if(!_ApplyModifier(_brick, _modifier)) {
				_CompleteAndFinish();
			}
		}
		else {
			_CompleteAndFinish();
		}
	}

	/// <summary>
	/// Returns false only when multiples are disallowed and the brick already has a modifier of the
	/// same runtime type; otherwise it applies the modifier and returns true.
	/// </summary>
	protected bool _ApplyModifier(Brick brick, AbstractBrickModifier modifier) {
        if (!_allowMultiple) {
            // HasModifier is generic, so reflection builds the call with the runtime type, taken
            // from _modifier rather than from the modifier argument.
            MethodInfo method = typeof(Brick).GetMethod("HasModifier");
            var genericArguments = _modifier.GetType();
            
            bool result = (bool)method.MakeGenericMethod(genericArguments).Invoke(brick, null);
			if(result) {
				return false;
			}
		}

		// Subscribing before ApplyModifier means a complete raised during the apply call itself
		// still reaches this effect.
		modifier.complete += _HandleModifierApplied;

		// The game controller injects the modifier's dependencies before the brick receives it.
		_gameController.Inject(modifier);
		brick.ApplyModifier(modifier);
		
		return true;
	}

	/// <summary>
	/// Virtual so a subclass can react to a modifier completing without ending the effect.
	/// </summary>
	protected virtual void _HandleModifierApplied(AbstractBrickModifier modifier) {
		_CompleteAndFinish();
	}
}
