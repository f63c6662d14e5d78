/*
 * Holds a spell's name, icon resource, light flag and pre- and post-cast effects; subclasses
 * supply the core effects through _GetSpellEffects.
 */
using System.Collections.Generic;

public abstract class AbstractSpell
{
	public string name;
	public string iconResource;

    public bool light;

	public AbstractSpell(string nameIn, string iconResourceIn, AbstractEffect[] preCastEffectsIn, AbstractEffect[] postCastEffectsIn, bool lightIn = true)
	{
		name = nameIn;
		iconResource = iconResourceIn;

		preCastEffects = preCastEffectsIn;
		postCastEffects = postCastEffectsIn;

        light = lightIn;
	}

	public AbstractEffect[] effects
	{
		get
		{
			return _GetEffects();
		}
	}

	public AbstractEffect[] spellEffects
	{
		get
		{
			return _GetSpellEffects();
		}
	}

	public AbstractEffect[] preCastEffects
	{
		get;
		private set;
	}

	public AbstractEffect[] postCastEffects
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Builds a new array on each call, in cast order: pre-cast, then spell, then post-cast
	/// effects; 1 pre, 2 spell and 1 post effect give 4 entries.
	/// </summary>
	protected virtual AbstractEffect[] _GetEffects()
	{
		List<AbstractEffect> effects = new List<AbstractEffect>();
		effects.AddRange(preCastEffects);
		effects.AddRange(spellEffects);
		effects.AddRange(postCastEffects);

		return effects.ToArray();
	}

	protected abstract AbstractEffect[] _GetSpellEffects();
}
