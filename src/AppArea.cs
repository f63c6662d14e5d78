/// <summary>
/// The app's main states; each name (ToString) is the state's id in the StateManager.
/// </summary>
public enum AppArea
{
	START,
	MAIN_MENU,
	GAME_MODE_SELECT,
	PLAYER_SELECT,
	GAME,
	SETTINGS
}
