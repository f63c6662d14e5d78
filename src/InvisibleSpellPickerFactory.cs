/// <summary>
/// Gives each board an InvisibleSpellPicker over the given spells (no spell lines are spawned).
/// </summary>
public class InvisibleSpellPickerFactory : InstantSpellPickerFactory
{
	public InvisibleSpellPickerFactory(string[] availableSpells) : base(availableSpells)
	{
	}

	public override AbstractSpellPicker CreateSpellPicker(GameModel gameModel)
	{
		return new InvisibleSpellPicker(gameModel, _availableSpells);
	}
}
