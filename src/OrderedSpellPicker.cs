using UnityEngine;

/// <summary>
/// Hands out spells in list order and keeps repeating the last one.
/// </summary>
public class OrderedSpellPicker : AbstractSpellPicker
{
	private DataModelString _spellPreviewModel;
    int _currentSpellIndex = 0;

	public OrderedSpellPicker(GameModel gameModel, string[] availableSpells)
		:base(gameModel, availableSpells)
	{
		_spellPreviewModel = gameModel.GetDataModel<DataModelString>("SPELL_PREVIEW");
	}

	public override void StartPicking()
	{
		string spell = _SelectSpell();

		_spellPreviewModel.value = spell;
		_spellModel.value = null;
	}

	public override void ForceEnd()
	{
		_StopPicking();
	}

	private void _StopPicking()
	{
		_spellModel.value = _spellPreviewModel.value;

		isPicking = false;
	}

    protected virtual string _SelectSpell ()
    {
        // Take mapping available spell
        string spell = _availableSpells[_currentSpellIndex];

        // If we do not have enough available spells, use the same spell again. Otherwise, go to the next spell in the list
        if (_currentSpellIndex < _availableSpells.Length - 1)
        {
            _currentSpellIndex++;
        }

        return spell;
    }
}
