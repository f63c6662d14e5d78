/*
 * Runs a fixed set of child effects through its own EffectRunner, which is created when the
 * compound effect starts. Before each child starts, every registered injector is applied to it,
 * and the compound subscribes to that child's complete and finish events, which subclasses handle
 * through the virtual handlers. Update and FixedUpdate forward to the runner first and then to the
 * subclass hooks. Cleanup detaches these subscriptions and cleans the runner.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AbstractCompoundEffect : AbstractEffect, IUpdatable, IFixedUpdatable {
    public AbstractEffect[] effects { get; protected set; }
    public bool handleInjection { get; protected set; }

    protected EffectRunner _effectRunner;
	
    /// <summary>
    /// Injectors run in the order they were added. One added after a child has already passed
    /// preStart does not reach that child.
    /// </summary>
    private List<IInjector> _injectors = new List<IInjector>();
	
	public AbstractCompoundEffect(AbstractEffect[] effectsIn, bool instantIn = false, string targetIn = null, bool handleInjectionIn = false) : base(instantIn, targetIn) {
        effects = effectsIn;
        handleInjection = handleInjectionIn;
    }

	protected override void _Cleanup() {
        if (_effectRunner != null) {
            _effectRunner.preStart -= _HandleEffectPreStart;
            _effectRunner.Cleanup();
        }

        foreach (AbstractEffect effect in effects) {
            effect.complete -= _HandleEffectComplete;
            effect.finish -= _HandleEffectFinish;
        }
    }
    
    public void Update() {
        if (_effectRunner != null) {
            _effectRunner.Update();
        }

        _Update();
    }

    public void FixedUpdate() {
        if(_effectRunner != null) {
            _effectRunner.FixedUpdate();
        }

        _FixedUpdate();
    }

    public void AddInjector(IInjector injector) {
        _injectors.Add(injector);
    }
	
	protected override void _Start() {
		// A new runner is built on each start and wired to preStart before any child is added, so
		// every added child passes through injection.
		_effectRunner = new EffectRunner();
		_effectRunner.preStart += _HandleEffectPreStart;
		
		_FillEffectsRunner();
	}

    protected virtual void _FillEffectsRunner() {
        foreach (AbstractEffect effect in effects) {
			_AddEffect(effect);
        }
    }

    protected void _AddEffect(AbstractEffect effect) {
        _PreAddEffect(effect);
        _effectRunner.AddEffect(effect);
    }

    protected virtual void _PreAddEffect(AbstractEffect effect) {

    }

    /// <summary>
    /// Builds an array of the same length holding each child's Clone(), index for index.
    /// </summary>
    protected AbstractEffect[] _GetClonedEffects() {
        AbstractEffect[] clonedEffects = new AbstractEffect[effects.Length];

        for (int i = 0; i < effects.Length; i++) {
            clonedEffects[i] = effects[i].Clone();
        }

        return clonedEffects;
    }
    
    protected virtual void _Update() {
    }

    protected virtual void _FixedUpdate() {

    }

    private void _HandleEffectPreStart(AbstractEffect effect) {
        if(_injectors.Count > 0) {
            for(int i = 0, l = _injectors.Count; i < l; ++i) {
                IInjector injector = _injectors[i];
                
                InjectionUtil.InjectEffect(injector, effect);
            }
        }

        // Subscribed at preStart rather than at construction, so only children that reached the
        // runner are listened to. _Cleanup removes these two handlers from every entry in effects.
        effect.complete += _HandleEffectComplete;
        effect.finish += _HandleEffectFinish;
    }

    protected virtual void _HandleEffectComplete(AbstractEffect effect) {
        
    }
    
    protected virtual void _HandleEffectFinish(AbstractEffect effect) {
        
    }
}
