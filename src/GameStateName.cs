/// <summary>
/// Game state name strings, each equal to its identifier; INTRO matches GameModeStateName.INTRO.
/// </summary>
public class GameStateName
{
	public const string INTRO = "INTRO";
	public const string GAME = "GAME";
	public const string FINISH_REQUESTED = "FINISH_REQUESTED";
	public const string FINISH = "FINISH";
	public const string WIN_REQUESTED = "WIN_REQUESTED";
	public const string ROOF = "ROOF";
	public const string BASK = "BASK";
}
