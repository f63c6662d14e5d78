/// <summary>
/// Game type strings, read back as GameTypeModel.type.
/// </summary>
public class Data
{
	public const string MULTIPLAYER_LOCAL = "MULTIPLAYER_LOCAL";
	public const string MULTIPLAYER_ONLINE = "MULTIPLAYER_ONLINE";
	public const string SINGLE_PLAYER = "SINGLE_PLAYER";
	public const string SINGLE_PLAYER_LEADERBOARD = "SINGLE_PLAYER_LEADERBOARD";
}
