/// <summary>
/// Difficulty strings; ConvertToInt returns a value's index among ReflectionUtil's constant names,
/// or -1 if absent.
/// </summary>
public class GameModeType
{
	public const string ANY = "ANY";
	public const string EASY = "EASY";
	public const string NORMAL = "NORMAL";
	public const string PRO = "PRO";
	
	public static int ConvertToInt(string value)
	{
		return System.Array.IndexOf(ReflectionUtil.GetConstantNames(typeof(GameModeType)), value);
	}
}
