/// <summary>
/// Declares string keys for game data entries, each value spelling its own identifier. Because they
/// are const, the text is copied into referencing code at compile time, so a changed value reaches
/// other assemblies only once they are rebuilt.
/// </summary>
public class GameDataModelName
{
	public const string BRICKS_TO_PLACE = "BRICKS_TO_PLACE";
	public const string BRICK_COUNT = "BRICK_COUNT";
	public const string BRICK_LEFT = "BRICK_LEFT";
	public const string DROP_SPEED = "DROP_SPEED";
	public const string HEALTH = "HEALTH";
	public const string HIGHEST_TOWER = "HIGHEST_TOWER";
	public const string LOWEST_TOWER = "LOWEST_TOWER";
	public const string WIDEST_TOWER = "WIDEST_TOWER";
	public const string PLAYER = "PLAYER";
	public const string PROGRESS = "PROGRESS";
	/// <summary>
	/// Same text as GameType.SINGLE_PLAYER, so comparing strings alone cannot tell which of the two
	/// was meant.
	/// </summary>
	public const string SINGLE_PLAYER = "SINGLE_PLAYER";
	public const string TIME = "TIME";
	public const string TIME_LEFT = "TIME_LEFT";
	public const string TARGET_TIME = "TARGET_TIME";
	public const string TOWER_HEIGHT = "TOWER_HEIGHT";
	public const string TOWER_WIDTH = "TOWER_WIDTH";
	public const string WIND_STRENGTH_MAX = "WIND_STRENGTH_MAX";
	public const string WIND_STRENGTH_MIN = "WIND_STRENGTH_MIN";
	public const string RANDOM_WIND_DIR = "RANDOM_WIND_DIR";
	public const string NEXT_BRICK = "NEXT_BRICK";
	public const string RANK = "RANK";
	public const string SPELL = "SPELL";
	/// <summary>
	/// Preview keys append _PREVIEW to a base key: SPELL gives SPELL_PREVIEW, and SPELL_DARK gives
	/// SPELL_DARK_PREVIEW.
	/// </summary>
	public const string SPELL_PREVIEW = "SPELL_PREVIEW";
	public const string SPELL_DARK = "SPELL_DARK";
	public const string SPELL_DARK_PREVIEW = "SPELL_DARK_PREVIEW";
	public const string TARGET_HEIGHT = "TARGET_HEIGHT";
	public const string TARGET_BRICKS = "TARGET_BRICKS";
	public const string WINNING_X_POS = "WINNING_X_POS";
	public const string SCORE_HEIGHT = "SCORE_HEIGHT";
	public const string WIZARD_INVINCIBLE = "WIZARD_INVINCIBLE";
	public const string BRICKS_SPAWNED = "BRICKS_SPAWNED";
	public const string BRICKS_USED = "BRICKS_USED";
	public const string MOST_BRICKS = "MOST_BRICKS";
	public const string HIGHSCORE = "HIGHSCORE";
	public const string BRICKS_ZAPPED = "BRICKS_ZAPPED";
	/// <summary>
	/// MATCH_RANK and RANK are distinct strings, so a lookup by one never finds a value stored
	/// under the other.
	/// </summary>
	public const string MATCH_RANK = "MATCH_RANK";
	public const string PACER_SPEED = "PACER_SPEED";
	public const string PACER_HEIGHT = "PACER_HEIGHT";
	public const string CAMERA_OFFSET = "CAMERA_OFFSET";
}
