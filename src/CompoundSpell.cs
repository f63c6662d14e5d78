using System.Collections.Generic;

/// <summary>
/// Collects the core effects of several registered spells and wraps them in this spell's own pre-
/// and post-cast effects.
/// </summary>
public class CompoundSpell : AbstractSpell
{
	private string[] _spellNames;

	public CompoundSpell (string nameIn, string iconResourceIn, AbstractEffect[] preCastEffectsIn, string[] spellNamesIn, AbstractEffect[] postCastEffectsIn, bool lightIn = true)
        : base(nameIn, iconResourceIn, preCastEffectsIn, postCastEffectsIn, lightIn)
	{
		_spellNames = spellNamesIn;
	}

	protected override AbstractEffect[] _GetSpellEffects()
	{
		List<AbstractEffect> effects = new List<AbstractEffect>();
		foreach (string spellName in _spellNames)
		{
            // Every named spell must be registered, or GetSpell throws.
            AbstractSpell spell = SpellManager.instance.GetSpell(spellName);

            // Only take the effects of the spell itself. Pre and post cast effects applied during spell selection will be the only applied effects.
			effects.AddRange(spell.spellEffects);
		}

		return effects.ToArray();
	}
}
