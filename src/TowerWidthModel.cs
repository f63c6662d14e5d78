/// <summary>
/// Width of a player's tower (game model TOWER_WIDTH).
/// </summary>
public class TowerWidthModel : DataModelFloat
{
}
