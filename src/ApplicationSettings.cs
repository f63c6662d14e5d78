/// <summary>
/// Fixed version constants; VERSION is written into every save that SaveData serializes.
/// </summary>
public class ApplicationSettings {
	public const string VERSION = "01.82";
	public const int RELEASE_NUMBER = 12;
	public const string BUILD_VERSION = "01.00";
}
