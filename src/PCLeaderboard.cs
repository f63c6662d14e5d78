/// <inheritdoc />
public class PCLeaderboard : Leaderboard
{
    /// <inheritdoc />
    public PCLeaderboard(int leaderboardId, int defaultScore, bool higherIsBetter = true, bool overwriteWithNew = false) :
        base(
            leaderboardId.ToString(), defaultScore, higherIsBetter, overwriteWithNew)
    {
    }

    /// <inheritdoc />
    protected override bool _GetScores(IUser user, int scoreCount, LeaderboardType type)
    {
        // better this than actively pretending to support any get functions
        return false;
    }

    /// <inheritdoc />
    protected override bool _GetFriendScores(IUser user, int scoreCount)
    {
        return false;
    }

    /// <inheritdoc />
    protected override bool _GetOwnScore(IUser user)
    {
        // return data, we don't store any score on PC, and we have no rank, but we only
        // should save locally anyway
        _HandleOwnScoreLoaded(new LeaderboardEntry("[UNKNOWN]", "[UNKNOWN]", score, 0, 0));
        // False because the result was handled inside this call, so the own-busy flag never stays
        // set.
        return false;
    }

    /// <inheritdoc />
    protected override void _RegisterScore(IUser user, float score)
    {
    }
}
