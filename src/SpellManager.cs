/*
 * Registry of spells keyed by name, used by the casters and by CompoundSpell to resolve names.
 */
using System.Collections.Generic;
using System;

public class SpellManager : Singleton<SpellManager>
{
	private Dictionary<string, AbstractSpell> _spells = new Dictionary<string, AbstractSpell>();

	public SpellManager ()
	{
	}

	public void RegisterSpell(AbstractSpell spell)
	{
		// Null spells and repeated names are ignored, so the first registration of a name wins.
		if (spell != null && !_spells.ContainsKey(spell.name)) {
			_spells.Add(spell.name, spell);
		}
	}

    public bool HasSpell(string spellName)
    {
        return _spells.ContainsKey(spellName);
    }

	public AbstractSpell GetSpell(string spellName)
	{
        // A null or empty name gives null; an unknown name throws.
        if (string.IsNullOrEmpty(spellName))
        {
            return null;
        }

		if (_spells.ContainsKey(spellName))
		{
			return _spells[spellName];
		}

		throw new Exception("No spell registered with spellName " + spellName);
	}
}
