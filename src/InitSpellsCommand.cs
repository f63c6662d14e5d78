/// <summary>
/// Registers the spells with SpellManager: the light ones act on the caster's board, the dark ones
/// on the other players' boards (DefaultSpellCaster).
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

		// The tower's last placed brick: zapped away for the caster, carried off for the others.
		_RegisterSpell("UNDO", null, true, new GetLastBrickEffect(), new ApplyModifierEffect(new UndoBrickModifier(), false));
		_RegisterSpell("GHOST", null, false, new GetLastBrickEffect(), new ApplyModifierEffect(new GhostsBrickModifier(1f), false));

		// The falling brick floats up in a bubble until it is set down on the tower.
		_RegisterSpell("BUBBLE", "SFX_BUBBLE", false, new GetCurrentBrickEffect(), new ApplyBubbleEffect());

		_RegisterSpell("MINIBASE", "SFX_SPAWN_MINIBASE", true, new SpawnMinibaseEffect());
		_RegisterSpell("EXTRA_LIFE", "SFX_SPAWN_LIFE", true, new AddHealthEffect());
		_RegisterSpell("MYSTERY", "SFX_SPAWN_MYSTERY_BRICK", false, new SpawnMysteryBrickEffect());
		_RegisterSpell("MIST", "SFX_SPAWN_MIST", false, new SpawnMistEffect());

		_CommandDone(Info.SUCCESS, null);
	}

	/// <summary>
	/// A spell named name that applies modifier to the falling brick, with the icon name_SPELL_ICON.
	/// </summary>
	private void _RegisterBrickSpell(string name, AbstractBrickModifier modifier, bool light)
	{
		_RegisterSpell(name, null, light, new GetCurrentBrickEffect(), new ApplyModifierEffect(modifier, false));
	}

	/// <summary>
	/// A spell named name with the icon name_SPELL_ICON whose cast plays the sound, when one is
	/// given, before its effects.
	/// </summary>
	private void _RegisterSpell(string name, string sound, bool light, params AbstractEffect[] spellEffects)
	{
		AbstractEffect[] preCastEffects = sound != null ? new AbstractEffect[] { new AudioEffect(sound) } : new AbstractEffect[0];
		Singleton<SpellManager>.instance.RegisterSpell(new Spell(name, name + "_SPELL_ICON", preCastEffects, spellEffects, new AbstractEffect[0], light));
	}
}
