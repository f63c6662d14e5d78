/*
 * A local extra user built from the main Steam user. It reuses that user's id, username and Steam
 * id, but saves under the Steam id with a _local suffix, which keeps its prefs apart from the main
 * user's.
 */
#region

using Steamworks;

#endregion

public class PCSteamDummyUser : BaseUser
{
    #region Data

    private string _id;
    private string _username;
    private CSteamID _steamId;
    #endregion

    #region Implemented Functions

    public PCSteamDummyUser(PCSteamUser mainSteamUser)
    {
        _id = mainSteamUser.id;
        _username = mainSteamUser.username;
        _steamId = mainSteamUser.steamId;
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
        // For example, a Steam id that prints as 123 gives the key 123_local.
        return _steamId.ToString() + "_local";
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
