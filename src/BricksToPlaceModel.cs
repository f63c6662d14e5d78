/// <summary>
/// Number of bricks a player still has to place (game model BRICKS_TO_PLACE).
/// </summary>
public class BricksToPlaceModel : DataModelInt
{
}
