/// <summary>
/// State names of the game mode flows.
/// </summary>
public class FlowStates
{
	public const string COUNTDOWN = "COUNTDOWN";
}
