/// <summary>
/// Builds an AbstractSpellPicker for the given GameModel instance.
/// </summary>
public interface ISpellPickerFactory
{
	AbstractSpellPicker CreateSpellPicker(GameModel gameModel);
}
