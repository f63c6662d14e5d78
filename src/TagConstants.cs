/// <summary>
/// Brick tags, as Brick defines them.
/// </summary>
public class TagConstants
{
	public const string currentBricksTag = Brick.CURRENT_BRICK_TAG;
	public const string undefinedTag = Brick.UNDEFINED_TAG;
}
