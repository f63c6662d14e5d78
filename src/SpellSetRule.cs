/*
 * Pairs a spell pool with the condition that activates it, plus optional dark pools keyed by light
 * spell name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpellSetRule
{
    public AbstractCondition condition;
    public SpellSet spellSet;

    public Dictionary<string, SpellSet> darkSpellMapping;

    public SpellSetRule(AbstractCondition conditionIn, SpellSet spellSetIn, Dictionary<string, SpellSet> darkSpellMappingIn = null)
    {
        condition = conditionIn;
        spellSet = spellSetIn;
        darkSpellMapping = darkSpellMappingIn;
    }
}
