/// <summary>
/// A puzzle trial level.
/// </summary>
public class SinglePlayerPuzzleGameModeModel : AbstractSinglePlayerGameModeModel
{
	/// <summary>
	/// Passes "PUZZLE" as the mode type in the slot where the race model passes "RACE";
	/// explanationIdIn defaults to null.
	/// </summary>
	public SinglePlayerPuzzleGameModeModel(string idIn, string nameIn, int indexIn, int enemyWizardIdIn, IGameModeFactory gameModeFactoryIn, BackgroundsFactory menuBackgroundFactoryIn, string explanationIdIn = null) : base(idIn, nameIn, indexIn, enemyWizardIdIn, gameModeFactoryIn, menuBackgroundFactoryIn, "PUZZLE", explanationIdIn)
	{
	}
}
