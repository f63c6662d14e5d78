/// <summary>
/// Game type strings; SINGLE_PLAYER and AUTO_BUILD share their text with constants in
/// GameDataModelName and GameModeId.
/// </summary>
public class GameType
{
	public const string SINGLE_PLAYER = "SINGLE_PLAYER";
	public const string SINGLE_PLAYER_LEADERBOARD = "SINGLE_PLAYER_LEADERBOARD";
	public const string MULTIPLAYER_LOCAL = "MULTIPLAYER_LOCAL";
	public const string MULTIPLAYER_ONLINE = "MULTIPLAYER_ONLINE";
	public const string AUTO_BUILD = "AUTO_BUILD";
}
