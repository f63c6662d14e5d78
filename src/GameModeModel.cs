/// <summary>
/// One playable mode of a world: its factory, the menu background, its type (the difficulty in
/// the multiplayer worlds) and the explanation shown before it.
/// </summary>
public class GameModeModel : SelectModel
{
	public string type { get; private set; }
	public WorldModel parentWorld { get; set; }
	public IGameModeFactory gameModeFactory { get; private set; }
	public BackgroundsFactory menuBackgroundFactory { get; private set; }
	public string explanationId { get; private set; }

	public GameModeModel(string idIn, string nameIn, IGameModeFactory gameModeFactoryIn, BackgroundsFactory menuBackgroundFactoryIn, string typeIn, string explanationIdIn) : base(idIn, nameIn, null)
	{
		gameModeFactory = gameModeFactoryIn;
		menuBackgroundFactory = menuBackgroundFactoryIn;
		type = typeIn;
		explanationId = explanationIdIn;
	}
}
