/// <summary>
/// Names of the settings profiles; each value is its own name.
/// </summary>
public class SettingsProfile
{
	public const string DEBUG = "DEBUG";
	public const string RELEASE = "RELEASE";
}
