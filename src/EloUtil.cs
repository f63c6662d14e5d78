/*
 * Computes Elo ratings with K = 24 and a 400-point scale; with several matches, each one is rated
 * from the same starting score and their changes are summed.
 */
using System.Collections.Generic;
using UnityEngine;

public class EloUtil
{
    public const float WIN = 1.0f;

    public const float DRAW = 0.5f;

    public const float LOSS = 0.0f;

    private const int _K = 24;
    private const int _D = 400;

    public static int CalculateSingleScore(int eloScore, int otherEloScore, float outcome)
    {
        float expected = 1 / (1 + Mathf.Pow(10, ((otherEloScore - eloScore) / (float)_D)));
        // Example: 1000 against 1000 gives expected 0.5, so a win yields 1000 + 24 * 0.5 = 1012.
        int score = Mathf.RoundToInt(eloScore + _K * (outcome - expected));
        return score;
    }

    public static int CalculateScore(int eloScore, List<MatchResultData> matchResults)
    {
        List<int> scores = new List<int>();
        foreach (MatchResultData matchResult in matchResults)
        {
            scores.Add(CalculateSingleScore(eloScore, matchResult.eloScore, matchResult.outcome));
        }

        // An empty list returns the starting score unchanged.
        int totalScore = eloScore;
        foreach (int score in scores)
        {
            int delta = score - eloScore;
            totalScore += delta;
        }
        return totalScore;
    }
}
