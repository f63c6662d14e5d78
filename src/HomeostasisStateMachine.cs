/// <summary>
/// State names of the multiplayer game mode's state machine.
/// </summary>
public class HomeostasisStateMachine
{
	public const string COUNTDOWN = "COUNTDOWN";
	public const string ROOF = "ROOF";
}
