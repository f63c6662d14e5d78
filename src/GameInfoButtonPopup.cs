/// <summary>
/// The hint shown during an online match that the game info can be opened. It takes no input, so
/// the match keeps its controls.
/// </summary>
public class GameInfoButtonPopup : BasePopup
{
	public GameInfoButtonPopup() : base("GAME_INFO_BUTTON_POPUP", false, false)
	{
		_showCursor = false;
	}

	protected override void _CreateInputLayer()
	{
	}
}
