/// <summary>
/// Spell whose core effects are the array passed to the constructor, returned as the same array
/// instance.
/// </summary>
public class Spell : AbstractSpell
{
	private AbstractEffect[] _spellEffects;

	public Spell (string nameIn, string iconResourceIn, AbstractEffect[] preCastEffectsIn, AbstractEffect[] spellEffects, AbstractEffect[] postCastEffectsIn, bool lightIn = true)
		: base(nameIn, iconResourceIn, preCastEffectsIn, postCastEffectsIn, lightIn)
	{
		_spellEffects = spellEffects;
	}

	protected override AbstractEffect[] _GetSpellEffects()
	{
		return _spellEffects;
	}
}
