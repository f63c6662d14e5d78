/// <inheritdoc />
public class LeaderboardEntry : AbstractLeaderboardEntry
{
    /// <summary>
    /// Fills every property once through the protected setters; change is not raised here.
    /// </summary>
    public LeaderboardEntry(string userIdIn, string nameIn, float scoreIn, ulong timeIn, int rankIn)
    {
        userId = userIdIn;
        name = nameIn;
        score = scoreIn;
        time = timeIn;
        rank = rankIn;
    }
}
