/*
 * Keeps one board's best known score and rank in a LeaderboardSaveModel, registered with
 * SaveDataManager under "LBD_" + id, and leaves all talk with the platform service to subclasses
 * through the abstract _RegisterScore, _GetScores, _GetFriendScores and _GetOwnScore hooks. A
 * subclass reports results by calling the matching protected _Handle* method, which updates the
 * save model, clears the busy flag, persists the current user and raises the public event. The
 * scoreSent flag marks a local score the service has not confirmed, and Init resends it. The
 * properties score and rank read the save model, not the service.
 */
using System;

/// <summary>
/// Base class for all leaderboard implementations.
///
/// A `Leaderboard` represents a single board. The best known score and rank are kept in
/// the save data, and the platform specific implementation takes care of sending scores
/// and loading the global, friend and own entries.
/// </summary>
public abstract class Leaderboard
{
    public event Action<ILeaderboardEntry> scoreSaved;
    public event Action<object> scoreSaveError;
    public event Action<ILeaderboardEntry[]> friendScoresLoaded;
    public event Action<ILeaderboardEntry[]> globalScoresLoaded;
    public event Action<ILeaderboardEntry> ownScoreLoaded;
    public event Action<object> ownScoreLoadError;
    public event Action<object> friendScoresLoadError;
    public event Action<object> scoresLoadError;

    protected bool _higherIsBetter;
    protected bool _overwriteWithNew;
    protected LeaderboardSaveModel _saveModel;
    /// <summary>
    /// Fallback score used at construction, when no own entry exists, and when a loaded score is
    /// below resetBelowTreshold.
    /// </summary>
    private int _defaultScore;
    /// <summary>
    /// True while a global load started by GetScores is outstanding; set from the hook's return
    /// value and cleared by _HandleScoresLoaded or _HandleScoresLoadError.
    /// </summary>
    protected bool _busy;
    protected bool _friendsBusy;
    protected bool _ownBusy;

    /// <summary>
    /// A loaded own score lower than this is replaced by _defaultScore; with the default
    /// int.MinValue only a score below that extreme value triggers it.
    /// </summary>
    public int resetBelowTreshold = int.MinValue;

    public string id { get; private set; }

    public float score
    {
        get
        {
            return _GetScore();
        }
    }

    public int rank
    {
        get
        {
            return _GetRank();
        }
    }


    /// <summary>
    /// The model starts at defaultScore, and registration under "LBD_" + id ties it to the user's
    /// save data.
    /// </summary>
    public Leaderboard(string idIn, int defaultScore, bool higherIsBetter = true, bool overwriteWithNew = false)
    {
        id = idIn;
        _higherIsBetter = higherIsBetter;
        _overwriteWithNew = overwriteWithNew;
        _defaultScore = defaultScore;
        _saveModel = new LeaderboardSaveModel();
        _saveModel.score = _defaultScore;
        SaveDataManager.instance.RegisterSaveObject("LBD_" + id, _saveModel);
    }

    public virtual void Init()
    {
        // A fresh LeaderboardSaveModel starts with scoreSent true, so only a stored unconfirmed
        // score is resent here.
        if (!_saveModel.scoreSent)
        {
            _RegisterScore(UserManager.instance.currentUser, _saveModel.score);
        }
    }

    public void RegisterScore(IUser user, float newScore)
    {
        // Example with higherIsBetter and stored 100: 120 is accepted and 90 is not; an equal
        // score is never accepted unless overwriteWithNew is set.
        if (_overwriteWithNew ||
            (_higherIsBetter && newScore > _saveModel.score || !_higherIsBetter && newScore < _saveModel.score))
        {
            _saveModel.score = newScore;
            // Marked unsent before sending, so a failed or interrupted send leaves the flag false
            // and Init tries again.
            _saveModel.scoreSent = false;
            _RegisterScore(user, newScore);
            SaveDataManager.instance.SaveUser(user);
        }
    }

    public virtual void GetScores(IUser user, int scoreCount, LeaderboardType type)
    {
        if (_busy)
        {
            return;
        }

        // The hook returns whether a request is now in flight; false leaves the flag clear so the
        // next call can try again, as with PCLeaderboard, which never starts one.
        _busy = _GetScores(user, scoreCount, type);
    }

    public virtual void GetFriendScores(IUser user, int scoreCount)
    {
        if (_friendsBusy)
        {
            return;
        }

        _friendsBusy = _GetFriendScores(user, scoreCount);
    }

    public virtual void GetOwnScore(IUser user)
    {
        if (_ownBusy)
        {
            return;
        }

        _ownBusy = _GetOwnScore(user);
    }

    protected abstract void _RegisterScore(IUser user, float score);

    protected abstract bool _GetScores(IUser user, int scoreCount, LeaderboardType type);

    protected abstract bool _GetFriendScores(IUser user, int scoreCount);

    protected abstract bool _GetOwnScore(IUser user);

    private void _OnScoreSaved(ILeaderboardEntry entry)
    {
        if (scoreSaved != null)
        {
            scoreSaved(entry);
        }
    }

    private void _OnScoreSaveError(object error)
    {
        if (scoreSaveError != null)
        {
            scoreSaveError(error);
        }
    }

    private void _OnGlobalScoresLoaded(ILeaderboardEntry[] entries)
    {
        if (globalScoresLoaded != null)
        {
            globalScoresLoaded(entries);
        }
    }

    private void _OnScoresLoadError(object error)
    {
        if (scoresLoadError != null)
        {
            scoresLoadError(error);
        }
    }

    private void _OnFriendScoresLoaded(ILeaderboardEntry[] entries)
    {
        if (friendScoresLoaded != null)
        {
            friendScoresLoaded(entries);
        }
    }

    private void _OnFriendScoresLoadError(object error)
    {
        if (friendScoresLoadError != null)
        {
            friendScoresLoadError(error);
        }
    }

    private void _OnOwnScoreLoaded(ILeaderboardEntry entry)
    {
        if (ownScoreLoaded != null)
        {
            ownScoreLoaded(entry);
        }
    }

    private void _OnOwnScoreError(object error)
    {
        if (ownScoreLoadError != null)
        {
            ownScoreLoadError(error);
        }
    }

    protected virtual void _HandleScoreSaved(ILeaderboardEntry entry)
    {
        OnScreenLog.Add("_HandleScoreSaved() :: " + entry);
        // Stored right away so a later Init does not resend a confirmed score.
        _saveModel.scoreSent = true;
        IUser user = UserManager.instance.currentUser;
        if (user != null)
        {
            SaveDataManager.instance.SaveUser(user);
        }

        _OnScoreSaved(entry);
    }

    protected virtual void _HandleScoreSaveError(object error)
    {
        OnScreenLog.Add("_HandleScoreSaveError() :: " + error);
        _saveModel.scoreSent = false;
        IUser user = UserManager.instance.currentUser;
        if (user != null)
        {
            SaveDataManager.instance.SaveUser(user);
        }

        _OnScoreSaveError(error);
    }

    protected virtual void _HandleScoresLoaded(ILeaderboardEntry[] entries)
    {
        _busy = false;
        _OnGlobalScoresLoaded(entries);
    }

    protected virtual void _HandleScoresLoadError(object error)
    {
        _busy = false;
        OnScreenLog.Add("_HandleScoresLoadError() :: " + error);
        _OnScoresLoadError(error);
    }

    protected virtual void _HandleFriendScoresLoaded(ILeaderboardEntry[] entries)
    {
        _friendsBusy = false;
        _OnFriendScoresLoaded(entries);
    }

    protected virtual void _HandleFriendScoresLoadError(object error)
    {
        _friendsBusy = false;
        OnScreenLog.Add("_HandleFriendScoresLoadError() :: " + error);
        _OnFriendScoresLoadError(error);
    }

    protected virtual void _HandleOwnScoreLoaded(ILeaderboardEntry entry)
    {
        _ownBusy = false;
        if (entry != null)
        {
            // The reset goes through RegisterScore, so the same better-or-overwrite rule decides
            // whether the default replaces the stored score, and rank is left as it was.
            if (entry.score < resetBelowTreshold)
            {
                RegisterScore(UserManager.instance.currentUser, _defaultScore);
            }
            else
            {
                _saveModel.rank = entry.rank;
                // Server values are merged only when the local score was confirmed, so a pending
                // local score is kept. Example with higherIsBetter: stored 50 and server 70 gives
                // 70.
                if (_saveModel.scoreSent)
                {
                    if (_overwriteWithNew)
                    {
                        _saveModel.score = entry.score;
                    }
                    else if (_higherIsBetter && entry.score > _saveModel.score)
                    {
                        _saveModel.score = entry.score;
                    }
                    else if (!_higherIsBetter && entry.score < _saveModel.score)
                    {
                        _saveModel.score = entry.score;
                    }
                }
            }
        }
        else
        {
            // No entry on the service: rank 0 and the default score.
            _saveModel.rank = 0;
            _saveModel.score = _defaultScore;
        }

        // Persists after every branch, including the reset.
        IUser user = UserManager.instance.currentUser;
        if (user != null)
        {
            SaveDataManager.instance.SaveUser(user);
        }

        _OnOwnScoreLoaded(entry);
    }

    protected virtual void _HandleOwnScoreLoadError(object error)
    {
        _ownBusy = false;
        OnScreenLog.Add("_HandleOwnScoreLoadError() :: " + error);
        _OnOwnScoreError(error);
    }

    private float _GetScore()
    {
        return _saveModel.score;
    }

    private int _GetRank()
    {
        return _saveModel.rank;
    }
}

/// <summary>
/// Error value for reporting that no user is logged in.
/// </summary>
public class LeaderboardError
{
    public const string NOT_LOGGED_IN = "NOT_LOGGED_IN";
}
