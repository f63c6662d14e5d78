/// <summary>
/// The build's settings: release values, debug off.
/// </summary>
public static class Settings
{
	public static DebugSettings debug = new DebugSettings();
	public static GameSettings game = new GameSettings();
}
