/// <summary>
/// Game values of the release build.
/// </summary>
public class GameSettings
{
	public float brickDropSpeedDefault = 4f;
	public float brickSpawnOffset = 3f;
	public float maxTowerInScreen = 30f;
	public int maxHealth = 3;
	public int targetFrameRate = 60;
	/// <summary>
	/// Lobbies only match lobbies of the same environment.
	/// </summary>
	public string networkEnvironment = SettingsProfile.RELEASE;
	/// <summary>
	/// Online player select shows the FRIENDS button (invite friends through the overlay).
	/// </summary>
	public bool playWithFriends = true;
}
