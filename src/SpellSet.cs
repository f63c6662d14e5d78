/// <summary>
/// Weighted list of spells from which pickers build a draw pool.
/// </summary>
public class SpellSet
{
	public SpellStruct[] spellStructs;

	public SpellSet(SpellStruct[] spellStructsIn)
	{
		spellStructs = spellStructsIn;
	}
}
