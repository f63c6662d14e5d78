/// <summary>
/// Number of bricks spawned for a player (game model BRICKS_SPAWNED).
/// </summary>
public class BricksSpawnedModel : DataModelInt
{
}
