/*
 * Turns player activation into spell casts from a normal and a dark spell slot, raising cast with
 * the spell name. The slots are consumed together: casting one marks it "USED_SPELL" and clears
 * the other. A debug instant-spell list, when set, overrides both slots. An active picker is ended
 * instead of casting.
 */
using System;

public class SpellControl
{
    //-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-

    public event Action<string> cast;

    //-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-

    private DataModelString _spellModel;
    private DataModelString _spellModelDark;
    private AbstractSpellPicker _spellPicker;
    private bool _paused;

    //-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-o-

#region Init

    public SpellControl(DataModelString spellModel, DataModelString spellModelDark, AbstractSpellPicker spellPicker)
    {
        _spellModel = spellModel;
        _spellModelDark = spellModelDark;
        _spellPicker = spellPicker;
    }

#endregion

    public void Activate()
    {
        var instantSpell = Settings.debug.instantSpell;

        // When paused with a debug list set, control falls to the later branches, where the picker
        // can still be ended but no slot spell is cast.
        if (instantSpell != null && _paused == false)
        {
            // Cycles through the debug list with a shared static index: with three entries and
            // index 4, entry 1 is cast and the index becomes 5.
            _OnCast(instantSpell[DebugSettings._INSTANT_SPELL_INDEX++ % instantSpell.Length]);
        }
        else
        if (_spellPicker != null && _spellPicker.isPicking)
        {
            _spellPicker.ForceEnd();
        }
        else
        if (string.IsNullOrEmpty(_spellModel.value) == false && _spellModel.value != "USED_SPELL")
        {
            // A slot holding "USED_SPELL" or nothing cannot cast again until it is refilled.
            if (_paused == false)
            {
                _OnCast(_spellModel.value);
                _spellModel.value = "USED_SPELL";
                if (_spellModelDark != null)
                {
                    _spellModelDark.value = null;
                }
            }
        }
    }

    /// <summary>
    /// Mirror of Activate for the dark slot, which may be absent; after casting it clears the
    /// normal slot.
    /// </summary>
    public void ActivateDark()
    {
        var instantSpell = Settings.debug.instantSpell;

        if (instantSpell != null && _paused == false)
        {
            _OnCast(instantSpell[DebugSettings._INSTANT_SPELL_INDEX++ % instantSpell.Length]);
        }
        else
        if (_spellPicker != null && _spellPicker.isPicking)
        {
            _spellPicker.ForceEnd();
        }
        else
        if (_spellModelDark != null && string.IsNullOrEmpty(_spellModelDark.value) == false && _spellModelDark.value != "USED_SPELL")
        {
            if (_paused == false)
            {
                _OnCast(_spellModelDark.value);
                _spellModel.value = null;
                _spellModelDark.value = "USED_SPELL";
            }
        }
    }

    /// <summary>
    /// Pausing only blocks casts; slot values stay unchanged.
    /// </summary>
    public void Pause()
    {
        _paused = true;
    }

    public void Resume()
    {
        _paused = false;
    }

    private void _OnCast(string spellName)
    {
        if (cast != null)
        {
            cast(spellName);
        }
    }
}
