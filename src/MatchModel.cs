/// <summary>
/// Three small value structs for match outcomes: an id with its rank, an Elo score with an outcome
/// value, and a rank with a difficulty string, each filled by its constructor.
/// </summary>
public struct MatchRankData
{
    public string id;
    public int rank;

    public MatchRankData(string idIn, int rankIn)
    {
        id = idIn;
        rank = rankIn;
    }
}

public struct MatchResultData
{
    public int eloScore;
    public float outcome;

    public MatchResultData(int eloScoreIn, float outcomeIn)
    {
        eloScore = eloScoreIn;
        outcome = outcomeIn;
    }
}

public struct PlayerMatchResult
{
    public int rank;
    public string difficulty;

    public PlayerMatchResult(int rankIn, string difficultyIn)
    {
        rank = rankIn;
        difficulty = difficultyIn;
    }
}
