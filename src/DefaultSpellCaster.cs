/// <summary>
/// Light spells target the caster; any other spell targets opponents.
/// </summary>
public class DefaultSpellCaster : AbstractSpellCaster
{
	public DefaultSpellCaster ()
	{
	}

    protected override string _GetTarget(AbstractSpell spell)
    {
        if (!spell.light)
        {
            return "OTHERS";
        }

        return "SELF";
    }
}
