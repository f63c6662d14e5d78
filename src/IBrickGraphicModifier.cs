/// <summary>
/// Marks a modifier bound to the brick's graphic: Brick replaces it with a clone when the graphic is rebuilt.
/// </summary>
public interface IBrickGraphicModifier
{
}
