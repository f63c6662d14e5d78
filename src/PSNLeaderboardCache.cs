using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the temporary caching of data received when asking for a leaderboard.
/// The own entry is cached separately from the lists of entries.
///
/// Cached entry lists are returned as a copy of the cached array.
///
/// We cache the entries as each time we get a call for different leaderboard
/// entries (e.g. global first then friends) it would fetch the entries from PSN each
/// time which has a cost of a couple of seconds delay to wait for it. Once the cache
/// lifetime has expired no cached entries are returned anymore.
/// </summary>
public class PSNLeaderboardCache
{
    private const float _CACHE_LIFETIME = 300; // 5 minutes
    private const float _OWN_CACHE_LIFETIME = 30; // 30 seconds

    private Dictionary<LeaderboardType, LeaderboardCache> _cache;

    private ILeaderboardEntry _currentOwnEntry;
    private float _ownEntryTimestamp;

    public PSNLeaderboardCache()
    {
        _cache = new Dictionary<LeaderboardType, LeaderboardCache>();
        // Starts one lifetime back so the first ReloadOwnEntryAllowed call returns true.
        _ownEntryTimestamp = -_OWN_CACHE_LIFETIME;
    }

    /// <summary>
    /// Store your own entry to be able to show it without
    /// having to make a call with new data e.g. when going to
    /// the leaderboard scene multiple times.
    /// </summary>
    /// <param name="entry">The entry to cache</param>
    public void CacheOwnEntry(ILeaderboardEntry entry)
    {
        if (entry != null)
        {
            // Replaces the cached entry only when the score changed, but the timestamp is
            // refreshed either way.
            if (_currentOwnEntry == null || entry.score != _currentOwnEntry.score)
            {
                _currentOwnEntry = entry;
            }

            // Uses Time.time (scaled game time), so a paused timescale also stops the cache from
            // expiring.
            _ownEntryTimestamp = Time.time;
        }
    }

    /// <summary>
    /// Get the last cached own entry, or null if none has been cached yet.
    /// </summary>
    public ILeaderboardEntry GetOwnCachedEntry()
    {
        // Gives no lifetime check; ReloadOwnEntryAllowed decides when to fetch again.
        return _currentOwnEntry;
    }

    /// <summary>
    /// Gets whether or not you are allowed to reload the own entry from PSN due
    /// to the cache lifetime being over.
    /// </summary>
    public bool ReloadOwnEntryAllowed()
    {
        // Example: cached at 100 s, a reload is allowed from just after 130 s.
        if (Time.time - _ownEntryTimestamp > _OWN_CACHE_LIFETIME)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Gets a version of the cache entries for a specific leaderboard type. If
    /// there is no entry cached or it has expired, it returns null. Otherwise it
    /// returns all the entries cached for the last time the list was asked
    /// for the given type.
    /// </summary>
    /// <param name="type">The type of leaderboard to get the entries for</param>
    public ILeaderboardEntry[] GetCachedEntries(LeaderboardType type)
    {
        if (_cache.ContainsKey(type))
        {
            var leaderboardCache = _cache[type];
            if (Time.time - leaderboardCache.timeStamp > _CACHE_LIFETIME)
            {
                // too old
                return null;
            }

            // A shallow copy: the array is new, but the entries inside are shared with the cache.
            var entries = (ILeaderboardEntry[])leaderboardCache.entries.Clone();
            return entries;
        }

        return null;
    }

    /// <summary>
    /// Call to cache a set of leaderboard entries for a specific leaderboardtype.
    /// </summary>
    /// <param name="type">The type of leaderboard we're caching e.g. Global.</param>
    /// <param name="entries">The entries we are caching</param>
    public void CacheEntries(LeaderboardType type, ILeaderboardEntry[] entries)
    {
        // Replaces the list and restarts its 300-second lifetime.
        if (_cache.ContainsKey(type))
        {
            _cache.Remove(type);
        }

        _cache.Add(type, new LeaderboardCache(Time.time, entries));
    }

    // Used to store a cached version (along with the timestamp of when it was saved)
    private class LeaderboardCache
    {
        public float timeStamp;
        public ILeaderboardEntry[] entries;

        public LeaderboardCache(float timeStampIn, ILeaderboardEntry[] entriesIn)
        {
            timeStamp = timeStampIn;
            entries = entriesIn;
        }
    }
}
