/*
 * Gives each user a player-prefs save and load with up to three tries, a change event, and
 * overridable hooks for id, username and save key. On the third failed try, control goes to an
 * outer catch that opens a localized error popup and logs a warning instead of letting the error
 * out. The popup is held in one field, which _CleanupErrorPopup releases once the popup closes.
 */
#region

using System;
using UnityEngine;

#endregion

public class BaseUser : IUser
{
    #region Data

    /// <summary>
    /// Tries per Save or Load. Failures on tries 1 and 2 loop again, and a failure on try 3 throws
    /// to the outer catch.
    /// </summary>
    private const int _MAX_SAVE_DATA_TRIES = 3;
    protected MessagePopup _errorPopup;
    protected string _name;

    public event Action<IUser> change;

    public string id
    {
        get
        {
            return _GetId();
        }
    }
    public string name
    {
        get
        {
            return _name;
        }
    }
    public string username
    {
        get
        {
            return _GetUsername();
        }
    }
    public GameStats gameStats { get; set; }

    #endregion

    #region Implemented Functions

    public BaseUser()
    {
        gameStats = new GameStats();
    }

    public virtual void Save(object saveData)
    {
        int tries = 0;

        try
        {
            while (true)
            {
                try
                {
                    tries++;
                    SaveDataUtil.SaveToPlayerPrefs(_GetUniqueSaveID(), saveData);
                    break;
                }
                catch
                {
                    if (tries == _MAX_SAVE_DATA_TRIES)
                    {
                        throw new Exception("Max tries for loading reached");
                    }
                }
            }
        }
        catch
        {
            _errorPopup = new MessagePopup(LanguageManager.Gets("POPUP_ERROR_SAVE_GAME_TITLE"), LanguageManager.Gets("POPUP_ERROR_SAVE_GAME_MESSAGE"), false, true);
            // Closing the popup runs _HandleErrorPopupClosed, which unhooks and releases it.
            _errorPopup.close += _HandleErrorPopupClosed;
            _errorPopup.Open();
            Debug.LogWarning("Something went wrong saving data");
        }
    }

    public virtual object Load()
    {
        int tries = 0;
        // Stays null when all three tries fail, so the caller gets null after the popup opens.
        object loadData = null;

        try
        {
            while (true)
            {
                try
                {
                    tries++;
                    loadData = SaveDataUtil.LoadFromPlayerPrefs(_GetUniqueSaveID());
                    break;
                }
                catch
                {
                    if (tries == _MAX_SAVE_DATA_TRIES)
                    {
                        // Before the popup opens, the stored data under this user's key is reset,
                        // so a later Load reads whatever ResetPlayerPrefs leaves there.
                        SaveDataUtil.ResetPlayerPrefs(_GetUniqueSaveID());
                        throw new Exception("Max tries for loading reached");
                    }
                }
            }
        }
        catch
        {
            _errorPopup = new MessagePopup(LanguageManager.Gets("POPUP_ERROR_LOAD_GAME_TITLE"), LanguageManager.Gets("POPUP_ERROR_LOAD_GAME_MESSAGE"), false, true);
            _errorPopup.close += _HandleErrorPopupClosed;
            _errorPopup.Open();
            Debug.LogWarning("Something went wrong loading data");
        }

        return loadData;
    }

    #endregion

    #region Protected Functions

    /// <summary>
    /// Subclasses call this to raise change with this user; nothing happens when no one has
    /// subscribed.
    /// </summary>
    protected void _OnChange()
    {
        if (change != null)
        {
            change(this);
        }
    }

    /// <summary>
    /// Subclasses override this to give each user its own prefs key for Save and Load.
    /// </summary>
    protected virtual string _GetUniqueSaveID()
    {
        return string.Empty;
    }

    /// <summary>
    /// Does nothing when there is no popup. Otherwise it unhooks the close handler before Cleanup,
    /// so the handler cannot run again for this popup.
    /// </summary>
    protected void _CleanupErrorPopup()
    {
        if (_errorPopup != null)
        {
            _errorPopup.close -= _HandleErrorPopupClosed;
            _errorPopup.Cleanup();
            _errorPopup = null;
        }
    }

    protected void _HandleErrorPopupClosed(BasePopup obj)
    {
        _CleanupErrorPopup();
    }

    /// <summary>
    /// The base user has no id or username; both stay null until a subclass overrides them.
    /// </summary>
    protected virtual string _GetId()
    {
        return null;
    }

    protected virtual string _GetUsername()
    {
        return null;
    }

    #endregion
}
