using System.Collections.Generic;

/// <summary>
/// Keeps track of all registered leaderboards, by id and optionally by group, so they
/// can be retrieved later to load or register scores.
/// </summary>
public class LeaderboardManager : Singleton<LeaderboardManager>
{
    private Dictionary<string, Leaderboard> _leaderBoardById;
    private Dictionary<string, List<Leaderboard>> _leaderboardGroups;

    public LeaderboardManager()
    {
        _leaderBoardById = new Dictionary<string, Leaderboard>();
        _leaderboardGroups = new Dictionary<string, List<Leaderboard>>();
    }

    /// <inheritdoc />
    public override void Cleanup()
    {
    }

    /// <summary>
    /// Registers the passed in leaderboard with the service so it can be
    /// retrieved later when asking the manager for the leaderboard. The leaderboard
    /// can optionally be set to part of a group of leaderboards.
    ///
    /// Registering the leaderboards will not try to retrieve own scores.
    /// </summary>
    /// <param name="leaderboard">The leaderboard to register with the service</param>
    /// <param name="groupId">Optional leaderboard group id.</param>
    public void RegisterLeaderboard(Leaderboard leaderboard, string groupId = null)
    {
        // A second board with an id already registered is not stored by id, but it is still added
        // to a group when one is given.
        if (!_leaderBoardById.ContainsKey(leaderboard.id))
        {
            _leaderBoardById.Add(leaderboard.id, leaderboard);
        }

        if (groupId != null)
        {
            if (!_leaderboardGroups.ContainsKey(groupId))
            {
                _leaderboardGroups.Add(groupId, new List<Leaderboard>());
            }

            // No duplicate check: registering the same board twice adds it to the group twice.
            _leaderboardGroups[groupId].Add(leaderboard);
        }
    }

    /// <summary>
    /// Can be used to get a reference to a registered leaderboard.
    /// </summary>
    /// <param name="id">The id of the leaderboard to retrieve</param>
    /// <returns>A leaderboard instance if it existed, null otherwise</returns>
    public Leaderboard GetLeaderboard(string id)
    {
        if (_leaderBoardById.ContainsKey(id))
        {
            return _leaderBoardById[id];
        }

        return null;
    }

    /// <summary>
    /// Can be used to get a list of leaderboards based on the group registered
    /// for it. The group is an optional argument used to categorize
    /// leaderboards.
    /// </summary>
    /// <param name="groupId">The id of the group name e.g. `ss_1` for save slot 1</param>
    /// <returns>A list of leaderboards in the group, null if the group is unknown</returns>
    public List<Leaderboard> GetLeaderboardsGroup(string groupId)
    {
        if (_leaderboardGroups.ContainsKey(groupId))
        {
            // Returns a copy, so callers can change the list without touching the registered
            // group.
            return new List<Leaderboard>(_leaderboardGroups[groupId]);
        }

        return null;
    }

    /// <summary>
    /// Gets a list of all registered leaderboards regardless of their group.
    /// </summary>
    /// <returns>A list of all leaderboards registered</returns>
    public List<Leaderboard> GetLeaderboards()
    {
        return new List<Leaderboard>(_leaderBoardById.Values);
    }
}
