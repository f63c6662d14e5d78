/*
 * Leaderboard entry whose values are fixed at construction behind private setters; it sets itself
 * apart by appending "*" to the given name.
 */
using System;

/// <inheritdoc />
public class PSNProvisionalLeaderboardEntry : ILeaderboardEntry
{
    /// <inheritdoc />
    public event Action change;

    /// <inheritdoc />
    public string userId { get; private set; }


    /// <inheritdoc />
    public string name { get; private set; }



    /// <inheritdoc />
    public float score { get; private set; }

    /// <inheritdoc />
    public ulong time { get; private set; }


    /// <inheritdoc />
    public int rank { get; private set; }

    /// <inheritdoc />
    public PSNProvisionalLeaderboardEntry(string userIdIn, string nameIn, float scoreIn, ulong timeIn, int rankIn)
    {
        userId = userIdIn;
        // Example: "Player" is stored as "Player*".
        name = nameIn + "*";
        score = scoreIn;
        time = timeIn;
        rank = rankIn;
    }
}
