/// <summary>
/// Gives each board an InstantSpellPicker over the given spells.
/// </summary>
public class InstantSpellPickerFactory : ISpellPickerFactory
{
	protected string[] _availableSpells;

	public InstantSpellPickerFactory(string[] availableSpells)
	{
		_availableSpells = availableSpells;
	}

	public virtual AbstractSpellPicker CreateSpellPicker(GameModel gameModel)
	{
		return new InstantSpellPicker(gameModel, _availableSpells);
	}
}
