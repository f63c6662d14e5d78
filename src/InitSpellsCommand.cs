/// <summary>
/// Registers the spells with SpellManager: the light ones go on the caster's falling brick, the
/// dark ones on the other players' falling bricks (DefaultSpellCaster).
/// </summary>
public class InitSpellsCommand : AbstractCommand
{
	public InitSpellsCommand() : base(null, null)
	{
	}

	public override void Execute()
	{
		_RegisterBrickSpell("IVY", new IvyBrickModifier(), true);
		_RegisterBrickSpell("PETRIFY", new PetrifyBrickModifier(), true);
		_RegisterBrickSpell("SLOW", new SlowBrickModifier(), true);

		_RegisterBrickSpell("LARGE", new LargeBrickModifier(), false);
		_RegisterBrickSpell("FAST", new FastBrickModifier(), false);
		_RegisterBrickSpell("ICE", new IceBrickModifier(), false);
		_RegisterBrickSpell("NO_ROTATE", new NoRotateBrickModifier(), false);
		_RegisterBrickSpell("AUTO_ROTATE", new AutoRotateBrickModifier(), false);

		_CommandDone(Info.SUCCESS, null);
	}

	/// <summary>
	/// A spell named name that applies modifier to the falling brick, with the icon name_SPELL_ICON.
	/// </summary>
	private void _RegisterBrickSpell(string name, AbstractBrickModifier modifier, bool light)
	{
		AbstractEffect[] spellEffects = {
			new GetCurrentBrickEffect(),
			new ApplyModifierEffect(modifier, false)
		};
		Singleton<SpellManager>.instance.RegisterSpell(new Spell(name, name + "_SPELL_ICON", new AbstractEffect[0], spellEffects, new AbstractEffect[0], light));
	}
}
