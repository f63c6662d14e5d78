/// <summary>
/// Height of a player's tower (game model TOWER_HEIGHT).
/// </summary>
public class TowerHeightModel : DataModelFloat
{
}
