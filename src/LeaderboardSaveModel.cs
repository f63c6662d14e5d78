/*
 * Persists a leaderboard's score, rank, confirmation flag and optional send time as a Hashtable
 * with short keys, and rebuilds it from one.
 */
using System;
using System.Collections;

/// <inheritdoc />
public class LeaderboardSaveModel : AbstractSaveModel
{
    /// <summary>
    /// Short keys stored in the save data; changing them makes earlier saves unreadable for that
    /// field.
    /// </summary>
    private const string _SCORE_SENT = "SS";
    private const string _SCORE_SENT_AT = "SSA";
    private const string _SCORE = "S";
    private const string _RANK = "R";

    public bool scoreSent;
    public string scoreSentAt;
    public int rank;
    public float score;


    /// <inheritdoc />
    public LeaderboardSaveModel()
    {
        // Starts as confirmed, so a new board does not resend its default score.
        scoreSent = true;
        rank = 0;
        score = 0;
    }

    /// <inheritdoc />
    public override Hashtable Serialize()
    {
        var h = new Hashtable();
        h[_SCORE_SENT] = scoreSent;
        h[_SCORE] = score;
        h[_RANK] = rank;
        // scoreSentAt is written only when set, so its key may be missing from saved data.
        if (scoreSentAt != null)
        {
            h[_SCORE_SENT_AT] = scoreSentAt;
        }

        return h;
    }

    /// <inheritdoc />
    public override void Deserialize(Hashtable data)
    {
        // A missing key leaves the field at its current value, such as the constructor default.
        if (data.ContainsKey(_SCORE_SENT))
        {
            scoreSent = Convert.ToBoolean(data[_SCORE_SENT]);
        }

        if (data.ContainsKey(_SCORE_SENT_AT))
        {
            scoreSentAt = Convert.ToString(data[_SCORE_SENT_AT]);
        }

        if (data.ContainsKey(_SCORE))
        {
            score = Convert.ToSingle(data[_SCORE]);
        }

        if (data.ContainsKey(_RANK))
        {
            rank = Convert.ToInt32(data[_RANK]);
        }
    }

    /// <inheritdoc />
    public override AbstractSaveModel Clone()
    {
        // scoreSentAt is copied into the clone along with the other fields.
        var clone = new LeaderboardSaveModel();
        clone.score = score;
        clone.scoreSentAt = scoreSentAt;
        clone.scoreSent = scoreSent;
        clone.rank = rank;

        return clone;
    }
}
