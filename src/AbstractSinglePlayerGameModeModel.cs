/// <summary>
/// A single-player trial level: its number in the world, the enemy wizard and the progress saved
/// with the user (locked, unlocked, completed).
/// </summary>
public abstract class AbstractSinglePlayerGameModeModel : GameModeModel
{
	public int index { get; private set; }
	public int enemyWizardId { get; private set; }
	public GameModeProgressModel progressModel { get; private set; }

	public AbstractSinglePlayerGameModeModel(string idIn, string nameIn, int indexIn, int enemyWizardIdIn, IGameModeFactory gameModeFactoryIn, BackgroundsFactory menuBackgroundFactoryIn, string typeIn, string explanationIdIn = null) : base(idIn, nameIn, gameModeFactoryIn, menuBackgroundFactoryIn, typeIn, explanationIdIn)
	{
		index = indexIn;
		enemyWizardId = enemyWizardIdIn;
		progressModel = new GameModeProgressModel();
		Singleton<SaveDataManager>.instance.RegisterSaveObject("SPL_" + id, progressModel);
	}

	public void UnlockLevel()
	{
		progressModel.state.value = SinglePlayerGameModeProgressState.UNLOCKED.ToString();
	}

	public void CompleteLevel()
	{
		progressModel.state.value = SinglePlayerGameModeProgressState.COMPLETED.ToString();
	}
}
