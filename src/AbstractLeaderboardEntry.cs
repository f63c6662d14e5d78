/*
 * Implements ILeaderboardEntry with properties that only subclasses can set, and gives them
 * _OnChange to raise the change event.
 */
using System;

/// <inheritdoc />
public class AbstractLeaderboardEntry : ILeaderboardEntry
{
    /// <inheritdoc />
    public event Action change;

    /// <inheritdoc />
    public string userId { get; protected set; }

    /// <inheritdoc />
    public string name { get; protected set; }

    /// <inheritdoc />
    public float score { get; protected set; }

    /// <inheritdoc />
    public ulong time { get; protected set; }

    /// <inheritdoc />
    public int rank { get; protected set; }


    /// <summary>
    /// Raises change only when there are subscribers, so it is safe to call before anyone listens.
    /// </summary>
    protected void _OnChange()
    {
        if (change != null)
        {
            change();
        }
    }
}
