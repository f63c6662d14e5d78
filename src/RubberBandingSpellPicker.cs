/// <summary>
/// Chooses the spell pool from the first SpellSetRule whose condition is null or currently SUCCESS,
/// checked again at each StartPicking, then picks as InstantSpellPicker does. A SpellSet expands
/// into a list where each name repeats by its weight, so weights 3 for A and 1 for B give [A, A, A,
/// B], a 3-in-4 chance of A. The pool is rebuilt only when the matching rule changes, and if no
/// rule matches, the previous one stays. Dark spells come from the rule's darkSpellMapping entry
/// for the picked light spell, expanded the same way.
/// </summary>
public class RubberBandingSpellPicker : InstantSpellPicker
{
    private SpellSetRule[] _spellSetRules;
    private SpellSetRule _currentSpellSetRule;

    public RubberBandingSpellPicker(GameModel gameModel, SpellSetRule[] spellSetRules)
        : base(gameModel, null)
    {
        _spellSetRules = spellSetRules;
    }

    public override void StartPicking()
    {
        foreach (SpellSetRule spellSetRule in _spellSetRules)
        {
            if (spellSetRule.condition == null || spellSetRule.condition.status == AbstractCondition.Status.SUCCESS)
            {
                _SetSpellSetRule(spellSetRule);
                break;
            }
        }

        base.StartPicking();
    }

    private void _SetSpellSetRule(SpellSetRule spellSetRule)
    {
        if (_currentSpellSetRule != spellSetRule)
        {
            _currentSpellSetRule = spellSetRule;
            _SetAvailableSpells(_GetSpellDistribution(_currentSpellSetRule.spellSet));
        }
    }

    protected override void _UpdateDarkSpells(string lightSpell)
    {
        _darkSpells = new string[0];

        if (_currentSpellSetRule != null && _currentSpellSetRule.darkSpellMapping != null && _currentSpellSetRule.darkSpellMapping.ContainsKey(lightSpell))
        {
            SpellSet darkSpellSet = _currentSpellSetRule.darkSpellMapping[lightSpell];
            _darkSpells = _GetSpellDistribution(darkSpellSet);
        }
    }

    private string[] _GetSpellDistribution(SpellSet spellSet)
    {
        int total = 0;

        foreach (SpellStruct spellStructure in spellSet.spellStructs)
        {
            total += spellStructure.weight;
        }

        string[] spells = new string[total];
        int index = 0;
        foreach (SpellStruct spellStructure in spellSet.spellStructs)
        {
            for (int i = 0; i < spellStructure.weight; i++)
            {
                spells[index] = spellStructure.name;
                index++;
            }
        }

        return spells;
    }
}
