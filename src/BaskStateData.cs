/*
 * Holds one state snapshot: a float for each tower and the ids of the controllers currently
 * winning. The constructor stores the array references as given.
 */
#region


#endregion

public class BaskStateData
{
    public float[] towerValues;
    public string[] winningControllerIds;

    public BaskStateData(float[] towerValuesIn, string[] winningControllerIdsIn)
    {
        towerValues = towerValuesIn;
        winningControllerIds = winningControllerIdsIn;
    }
}
