/*
 * User for the signed-in Steam account; its id, name and save key all come from the Steam id and
 * persona name read in the constructor. When Steam is not initialized, the constructor returns at
 * once, leaving id and username null and the Steam id at its default. If the stats request fails,
 * it warns and opens a localized offline popup, which the base class releases when it closes.
 */
#region

using Steamworks;
using UnityEngine;

#endregion

public class PCSteamUser : BaseUser
{
    #region Consts

    private const string NOT_FOUND = "NOT_FOUND";

    #endregion

    #region Data

    private string _id;
    private string _username;
    private CSteamID _steamId;

    #endregion

    #region Implemented Functions

    public PCSteamUser()
    {
        if (!SteamManager.Initialized) return;
        _steamId = SteamUser.GetSteamID();
        _id = _steamId.m_SteamID.ToString();
        // Name and username share the persona name, so both base properties return it.
        _name = _username = SteamFriends.GetPersonaName();

        if (!SteamUserStats.RequestCurrentStats())
        {
            Debug.LogWarning(
                "User is not online. Achievements will not be registered until the game has been restarted with an internet connection");
            // Releases any earlier popup before the shared field is replaced.
            _CleanupErrorPopup();
            _errorPopup = new MessagePopup(Singleton<LanguageManager>.instance.GetById("STEAM_USER_OFFLINE_ERROR_POPUP_TITLE"),
                Singleton<LanguageManager>.instance.GetById("STEAM_USER_OFFLINE_ERROR_POPUP_MESSAGE"), false, true);
            _errorPopup.close += _HandleErrorPopupClosed;
            _errorPopup.Open();
        }
    }

    public string avatar
    {
        get
        {
            return string.Empty;
        }
    }
    public CSteamID steamId
    {
        get
        {
            return _steamId;
        }
    }

    public override string ToString()
    {
        return "Steam User::" + _id;
    }

    protected override string _GetUniqueSaveID()
    {
        return _steamId.ToString();
    }

    protected override string _GetId()
    {
        return _id;
    }

    protected override string _GetUsername()
    {
        return _username;
    }

    #endregion
}
