/*
 * Picks spells exactly as InstantSpellPicker does, adding no behaviour.
 */
using UnityEngine;

public class InvisibleSpellPicker : InstantSpellPicker
{
    public InvisibleSpellPicker(GameModel gameModel, string[] availableSpells)
        :base(gameModel, availableSpells)
    {
        
    }
}
