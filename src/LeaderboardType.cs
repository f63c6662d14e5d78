/// <summary>
/// Leaderboard views.
/// </summary>
public enum LeaderboardType
{
	GLOBAL,
	FRIENDS,
	WEEKLY,
	MONTHLY
}
