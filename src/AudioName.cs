/// <summary>
/// Audio keys shared by the registration (InitAudioResourcesCommand) and the players. Names ending
/// in an underscore get a number appended.
/// </summary>
public class AudioName
{
	/// <summary>
	/// Each value is its constant's name with SFX_ in front. EXPERIENCE_GAINED's value also ends in
	/// an underscore, as the prefix keys do.
	/// </summary>
	public const string MENU_SELECT_01 = "SFX_MENU_SELECT_01";
	public const string MENU_SELECT_02 = "SFX_MENU_SELECT_02";
	public const string MENU_SELECT_03 = "SFX_MENU_SELECT_03";
	public const string MENU_SELECT_04 = "SFX_MENU_SELECT_04";
	/// <summary>
	/// The three lightning strike sounds are numbered keys spelled out in full rather than built
	/// from a prefix.
	/// </summary>
	public const string LIGHTNING_STRIKE_01 = "SFX_LIGHTNING_STRIKE_01";
	public const string LIGHTNING_STRIKE_02 = "SFX_LIGHTNING_STRIKE_02";
	public const string LIGHTNING_STRIKE_03 = "SFX_LIGHTNING_STRIKE_03";
	public const string COUNT_UP_LONG = "SFX_COUNT_UP_LONG";
	public const string COUNT_UP_SHORT = "SFX_COUNT_UP_SHORT";
	public const string GONG = "SFX_GONG";
	/// <summary>
	/// MOVE_LASER_, SPAWN_PUZZLE_BLOCK_, MEDAL_EARNED_EMPTY_ and FIREWORK_ are prefixes, not
	/// complete keys. Changing one changes every key built from it.
	/// </summary>
	public const string MOVE_LASER_ = "SFX_MOVE_LASER_";
	public const string SPAWN_PUZZLE_BLOCK_ = "SFX_SPAWN_PUZZLE_BLOCK_";
	public const string LEVEL_UP = "SFX_LEVEL_UP";
	public const string LEVEL_DOWN = "SFX_LEVEL_DOWN";
	public const string EXPERIENCE_GAINED = "SFX_EXPERIENCE_GAINED_";
	public const string MEDAL_EARNED_SILVER = "SFX_MEDAL_EARNED_SILVER";
	public const string MEDAL_EARNED_BRONZE = "SFX_MEDAL_EARNED_BRONZE";
	public const string MEDAL_EARNED_EMPTY_ = "SFX_MEDAL_EARNED_EMPTY_";
	public const string FIREWORK_ = "SFX_FIREWORK_";
	public const string ECLIPSE = "SFX_ECLIPSE";
}
