/*
 * Picks a random spell at once. StartPicking writes the pick to SPELL_PREVIEW, may preview a
 * random dark spell, and clears SPELL and SPELL_DARK. ForceEnd copies the previews into SPELL and
 * SPELL_DARK and records the light spell as the last pick. The base _UpdateDarkSpells yields no
 * dark spells.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class InstantSpellPicker : AbstractSpellPicker
{
	protected DataModelString _spellPreviewModel;

	protected DataModelString _spellDarkModel;
	protected DataModelString _spellDarkPreviewModel;

	protected string[] _darkSpells;

	protected List<string> _spellsRandomBag = new List<string>();

    /// <summary>
    /// Distinct entries of _availableSpells; their count decides whether a repeat of the last pick
    /// is rejected.
    /// </summary>
    protected List<string> _uniqueAvailableSpells = new List<string>();

	public InstantSpellPicker(GameModel gameModel, string[] availableSpells)
		:base(gameModel, availableSpells)
	{
		_SetAvailableSpells(_availableSpells);

		_spellPreviewModel = gameModel.GetDataModel<DataModelString>("SPELL_PREVIEW");

		_spellDarkModel = gameModel.GetDataModel<DataModelString>("SPELL_DARK");
		_spellDarkPreviewModel = gameModel.GetDataModel<DataModelString>("SPELL_DARK_PREVIEW");
	}

    protected string _lastPickedSpell
    {
        get;
        private set;
    }

	public override void StartPicking()
	{
		string spell = _SelectSpell();

		_spellPreviewModel.value = spell;
		_UpdateDarkSpells(spell);
		// A null or empty dark list skips the dark preview and leaves its previous value in place.
		if (_darkSpells != null && _darkSpells.Length > 0 && _spellDarkPreviewModel != null) {
			int index = UnityEngine.Random.Range(0, _darkSpells.Length);

			_spellDarkPreviewModel.value = _darkSpells[index];
		}

		// SPELL stays null until ForceEnd copies the preview into it.
		_spellModel.value = null;

        if (_spellDarkModel != null)
        {
            _spellDarkModel.value = null;
        }
	}

	public override void Stop()
	{
	}

	public override void ForceEnd()
	{
		_StopPicking();
	}

	private void _StopPicking()
	{
		_spellModel.value = _spellPreviewModel.value;
        _lastPickedSpell = _spellPreviewModel.value;

		isPicking = false;

        if (_spellDarkModel != null && _spellDarkPreviewModel != null)
        {
            _spellDarkModel.value = _spellDarkPreviewModel.value;
        }
	}

	protected virtual string _SelectSpell ()
	{
        // Draws uniformly over entries, so a spell listed twice is twice as likely.
        int index = UnityEngine.Random.Range(0, _availableSpells.Length);
		string spell = _availableSpells[index];

        // With two or more distinct spells, it redraws until the pick differs from the last one;
        // with one distinct spell, as in [A, A], a repeat is accepted.
        if (_uniqueAvailableSpells.Count > 1)
        {
            while(spell == _lastPickedSpell)
            {
                index = UnityEngine.Random.Range(0, _availableSpells.Length);
                spell = _availableSpells[index];
            }
        }

		return spell;
	}

	protected void _SetAvailableSpells(string[] newAvailableSpells)
	{
		_availableSpells = newAvailableSpells;
		_spellsRandomBag.Clear();

        _uniqueAvailableSpells.Clear();

		if (_availableSpells != null) {
			_spellsRandomBag.AddRange(_availableSpells);

            foreach (string availableSpell in _availableSpells)
            {
                if (!_uniqueAvailableSpells.Contains(availableSpell))
                {
                    _uniqueAvailableSpells.Add(availableSpell);
                }
            }
		}
	}

	protected virtual void _UpdateDarkSpells(string lightSpell)
	{
		_darkSpells = new string[0];
	}
}
