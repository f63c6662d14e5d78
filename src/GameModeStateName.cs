/// <summary>
/// String names of mode states; INTRO equals GameStateName.INTRO's text.
/// </summary>
public class GameModeStateName
{
	public const string EXPLANATION = "EXPLANATION";
	public const string INTRO = "INTRO";
	public const string COUNTDOWN = "COUNTDOWN";
	public const string PLAY = "PLAY";
	public const string END = "END";
}
