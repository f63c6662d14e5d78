/*
 * Minimal user whose id is the string passed to the constructor. Its username is always the fixed
 * text PC User, and because no save key is overridden it saves under the base key.
 */
#region


#endregion

public class PCUser : BaseUser
{
    #region Consts

    private const string NOT_FOUND = "NOT_FOUND";

    #endregion

    #region Data

    private string _id;

    #endregion

    #region Implemented Functions
    
    public PCUser(string user)
    {
        _id = user;
    }
    
    public string avatar
    {
        get
        {
            return string.Empty;
        }
    }

    public override string ToString()
    {
        return "PCUser::" + _id;
    }

    protected override string _GetId()
    {
        return _id;
    }

    protected override string _GetUsername()
    {
        return "PC User";
    }

    #endregion
}
