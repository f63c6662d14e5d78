/*
 * Casts a named spell by cloning its effects for each eligible game controller. _CastSpell sorts
 * the registered controllers into SELF, OTHERS and ALL buckets. It then clones each effect for the
 * in-GAME controllers of that effect's bucket and links dependent clones to their dependee clones.
 * Last, it hands the clones to the controllers, optionally limited to a filter list. Subclasses
 * pick a spell's default target through _GetTarget.
 */
using System.Collections.Generic;

public abstract class AbstractSpellCaster : ICleanup 
{
    protected List<AbstractGameController> _gameControllers = new List<AbstractGameController>();

	public AbstractSpellCaster ()
	{
	}

	public virtual void Cleanup()
	{
	}

	public void AddGameController (AbstractGameController gameController)
	{
		_gameControllers.Add(gameController);
	}

	/// <summary>
	/// Passes no filter, so every eligible controller receives effects.
	/// </summary>
	public void CastSpell (AbstractGameController castingGameController, string spellName)
	{
		_CastSpell(spellName, castingGameController);
	}

	protected virtual void _CastSpell(string spellName, AbstractGameController castingGameController, List<AbstractGameController> filteredGameControllers = null)
	{
		AbstractSpell spell = SpellManager.instance.GetSpell(spellName);
        // Default target for any effect whose own target is null or empty.
        string spellTarget = _GetTarget(spell);

		Dictionary<string, List<AbstractGameController>> targetGameControllers = new Dictionary<string, List<AbstractGameController>>();
		targetGameControllers.Add("SELF", new List<AbstractGameController>());
		targetGameControllers.Add("ALL", new List<AbstractGameController>());
		targetGameControllers.Add("OTHERS", new List<AbstractGameController>());

		AbstractEffect[] targetEffects;
		
		// A controller joins a bucket only if it allows the effects aimed at that bucket, so one
		// controller can sit in several buckets.
		foreach (AbstractGameController gameController in _gameControllers)
		{
			// Select game controllers for SELF
			if (gameController == castingGameController)
			{
				targetEffects = _GetTargetEffects(spellTarget, "SELF", spell.effects);
				if (gameController.IsSpellEffectsAllowed(targetEffects))
				{
					targetGameControllers["SELF"].Add(gameController);
				}
			}

			// Select game controllers for OTHERS
			if (gameController != castingGameController || _gameControllers.Count == 1)
			{
				// With a single registered controller, the caster also counts as OTHERS, so
				// effects aimed at others still reach it.
				targetEffects = _GetTargetEffects(spellTarget, "OTHERS", spell.effects);
				if (gameController.IsSpellEffectsAllowed(targetEffects))
				{
					targetGameControllers["OTHERS"].Add(gameController);
				}
			}

			// Select game controllers for ALL
			targetEffects = _GetTargetEffects(spellTarget, "ALL", spell.effects);
			if (gameController.IsSpellEffectsAllowed(targetEffects))
			{
				targetGameControllers["ALL"].Add(gameController);
			}
		}

		// [gameController] = cloned effects
		Dictionary<AbstractGameController, List<AbstractEffect>> gameControllerEffects = new Dictionary<AbstractGameController, List<AbstractEffect>>();

		// Cloned effect mapping [gameController][effect][clone]
		Dictionary<AbstractGameController, Dictionary<AbstractEffect, AbstractEffect>> gameControllerEffectClonesMapping = new Dictionary<AbstractGameController, Dictionary<AbstractEffect, AbstractEffect>>();

		// Reversed cloned effect mapping [effect][clones]
		Dictionary<AbstractEffect, List<AbstractEffect>> effectClones = new Dictionary<AbstractEffect, List<AbstractEffect>>();

		// Clone effects
		foreach (AbstractEffect effect in spell.effects)
		{
            // Every top-level effect gets a clone list, even if no controller receives it, so
            // later lookups by effect find an entry.
            effectClones.Add(effect, new List<AbstractEffect>());

			// An effect's own target overrides the spell target; a target other than SELF, OTHERS
			// or ALL matches no bucket, and the effect is cloned for nobody.
			string target = !string.IsNullOrEmpty(effect.target) ? effect.target : spellTarget;
			if (targetGameControllers.ContainsKey(target))
			{
				List<AbstractGameController> gameControllersForTarget = targetGameControllers[target];
				// For each game controller in the target filtered list of game controllers, clone the effect
				foreach (AbstractGameController gameController in gameControllersForTarget)
				{
					// Controllers outside the GAME state get no clones.
					if (gameController.stateMachine.state != "GAME") {
						continue;
					}

					if (!gameControllerEffects.ContainsKey(gameController)) {
						gameControllerEffects.Add(gameController, new List<AbstractEffect>());
					}

					if (!gameControllerEffectClonesMapping.ContainsKey(gameController)) {
						gameControllerEffectClonesMapping.Add(gameController, new Dictionary<AbstractEffect, AbstractEffect>());
					}

					AbstractEffect clonedEffect = effect.Clone();
					if (clonedEffect is ICastingGameControllerInjectable)
					{
						((ICastingGameControllerInjectable) clonedEffect).SetCastingGameController(castingGameController);
					}

					_RegisterEffectClone(effect, clonedEffect, effectClones, gameController, gameControllerEffectClonesMapping);

					gameControllerEffects [gameController].Add (clonedEffect);
				}
			}
		}

		// Resolve corresponding dependee effects
		foreach (AbstractEffect effect in spell.effects)
		{
			// Linking runs only after all clones exist, because a dependee may be cloned after the
			// effect that depends on it.
			_LinkDependeeEffects(effect, spellTarget, gameControllerEffectClonesMapping, effectClones);
		}

		// Add effects to game controllers
		foreach (AbstractGameController gameController in gameControllerEffects.Keys) {
			foreach (AbstractEffect effect in gameControllerEffects[gameController]) {
				// With a non-null filter, clones for controllers not in it are built and linked
				// but never added.
				if (filteredGameControllers == null || filteredGameControllers.Contains(gameController))
				{
					gameController.AddSpellEffect(effect);
				}
			}
		}
	}

	/// <summary>
	/// Recurses into compound children before recording the parent, pairing children by index. For
	/// a compound with children A and B cloned as A' and B', it records A to A', B to B' and then
	/// the compound to its clone, in both the per-controller map and the reverse list.
	/// </summary>
	private void _RegisterEffectClone(AbstractEffect effect, 
		AbstractEffect clonedEffect, 
		Dictionary<AbstractEffect, List<AbstractEffect>> effectClones, 
		AbstractGameController targetGameController, 
		Dictionary<AbstractGameController, Dictionary<AbstractEffect, AbstractEffect>> effectClonesPerGameController)
	{
        if (effect is AbstractCompoundEffect)
        {
            for (int i = 0; i < ((AbstractCompoundEffect)effect).effects.Length; i++)
            {
                AbstractEffect e1 = ((AbstractCompoundEffect)effect).effects[i];
                AbstractEffect e2 = ((AbstractCompoundEffect)clonedEffect).effects[i];


                if (!effectClones.ContainsKey(e1))
                {
                    effectClones.Add(e1, new List<AbstractEffect>());
                }

                _RegisterEffectClone(e1, e2, effectClones, targetGameController, effectClonesPerGameController);
            }
        }

		effectClonesPerGameController [targetGameController].Add (effect, clonedEffect);
		effectClones [effect].Add(clonedEffect);
	}

	/// <summary>
	/// Handles compound children first. When an effect and its dependee resolve to the same target,
	/// each clone links only to the dependee clone made for the same controller. When the targets
	/// differ, every clone links to every dependee clone; for example, an OTHERS effect with two
	/// clones depending on a SELF effect links both clones to the caster's one dependee clone.
	/// </summary>
	private void _LinkDependeeEffects(AbstractEffect effect, string target, Dictionary<AbstractGameController, Dictionary<AbstractEffect, AbstractEffect>> effectClonesPerGameController, Dictionary<AbstractEffect, List<AbstractEffect>> effectClones)
	{
        if (effect is AbstractCompoundEffect)
        {
            foreach (AbstractEffect e in ((AbstractCompoundEffect)effect).effects)
            {
                _LinkDependeeEffects(e, target, effectClonesPerGameController, effectClones);
            }
        }

		if (effect is IDependentEffect) {
			string effectTarget = !string.IsNullOrEmpty(effect.target) ? effect.target : target;
			foreach (AbstractEffect dependeeEffect in ((IDependentEffect) effect).dependeeEffects)
			{
				string dependeeEffectTarget = !string.IsNullOrEmpty(dependeeEffect.target) ? dependeeEffect.target : target;
				if (dependeeEffectTarget == effectTarget)
				{
					foreach (AbstractGameController gameController in effectClonesPerGameController.Keys) {
						if (effectClonesPerGameController[gameController].ContainsKey(effect))
						{
							IDependentEffect linkedEffect = (IDependentEffect) effectClonesPerGameController[gameController][effect];
							AbstractEffect linkedDependeeEffect = effectClonesPerGameController[gameController][dependeeEffect];

							linkedEffect.AddDependeeEffect(linkedDependeeEffect);
						}
					}
				}
				else
				{
					foreach (AbstractEffect effectClone in effectClones[effect])
					{
						foreach (AbstractEffect dependeeEffectClone in effectClones[dependeeEffect])
						{
							((IDependentEffect) effectClone).AddDependeeEffect(dependeeEffectClone);
						}
					}
				}
			}
		}
	}

    /// <summary>
    /// The base caster sends every spell to SELF.
    /// </summary>
    protected virtual string _GetTarget(AbstractSpell spell)
    {
        return "SELF";
    }

	/// <summary>
	/// Checks a compound and its children separately, with children defaulting to spellTarget and
	/// not to the parent's target. A SELF compound holding an OTHERS child therefore adds the
	/// compound to SELF and the child to OTHERS.
	/// </summary>
	private AbstractEffect[] _GetTargetEffects(string spellTarget, string controllerTarget, AbstractEffect[] effects)
	{
        List<AbstractEffect> targetEffects = new List<AbstractEffect>();
        foreach (AbstractEffect effect in effects)
        {
            string target = !string.IsNullOrEmpty(effect.target) ? effect.target : spellTarget;
            if (target == controllerTarget)
            {
                targetEffects.Add(effect);
            }

            if (effect is AbstractCompoundEffect)
            {
                targetEffects.AddRange(_GetTargetEffects(spellTarget, controllerTarget, (effect as AbstractCompoundEffect).effects));
            }
        }

        return targetEffects.ToArray();
	}
}
