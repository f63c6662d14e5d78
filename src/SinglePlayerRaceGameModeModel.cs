/// <summary>
/// A race trial level.
/// </summary>
public class SinglePlayerRaceGameModeModel : AbstractSinglePlayerGameModeModel
{
	/// <summary>
	/// Matches the puzzle model except for the "RACE" mode type passed to the base; explanationIdIn
	/// defaults to null.
	/// </summary>
	public SinglePlayerRaceGameModeModel(string idIn, string nameIn, int indexIn, int enemyWizardIdIn, IGameModeFactory gameModeFactoryIn, BackgroundsFactory menuBackgroundFactoryIn, string explanationIdIn = null) : base(idIn, nameIn, indexIn, enemyWizardIdIn, gameModeFactoryIn, menuBackgroundFactoryIn, "RACE", explanationIdIn)
	{
	}
}
