/// <summary>
/// A survival trial level.
/// </summary>
public class SinglePlayerSurvivalGameModeModel : AbstractSinglePlayerGameModeModel
{
	/// <summary>
	/// Passes "SURVIVAL" to the base as this level's mode type; every other argument, including the
	/// optional explanation id, goes through unchanged.
	/// </summary>
	public SinglePlayerSurvivalGameModeModel(string idIn, string nameIn, int indexIn, int enemyWizardIdIn, IGameModeFactory gameModeFactoryIn, BackgroundsFactory menuBackgroundFactoryIn, string explanationIdIn = null) : base(idIn, nameIn, indexIn, enemyWizardIdIn, gameModeFactoryIn, menuBackgroundFactoryIn, "SURVIVAL", explanationIdIn)
	{
	}
}
