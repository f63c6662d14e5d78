/*
 * Pairs an id with a float value for one entry of a mode's match result.
 */
#region


#endregion

public struct GameModeMatchResultData
{
    public string id;
    public float value;

    public GameModeMatchResultData(string idIn, float valueIn)
    {
        id = idIn;
        value = valueIn;
    }
}
