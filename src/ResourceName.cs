/// <summary>
/// The big list of all of the resources loaded by the Resource Service
/// </summary>
public class ResourceName
{
	// Bricks
	public const string BRICK_I = "BRICK_I";
	/// <summary>
	/// Each entry declared const is a compile-time constant. Its text is copied into every place
	/// that uses it when that code is compiled, so changing a value here means rebuilding the code
	/// that uses it. These names can also serve as switch case labels.
	/// </summary>
	public const string BRICK_O = "BRICK_O";
	/// <summary>
	/// The seven brick keys BRICK_I, BRICK_O, BRICK_T, BRICK_J, BRICK_L, BRICK_S and BRICK_Z are
	/// base names. Appending a suffix below gives the per-pack keys further down. For example,
	/// BRICK_T plus _CANDY_PACK gives "BRICK_T_CANDY_PACK", which is exactly the value of
	/// BRICK_T_CANDY_PACK.
	/// </summary>
	public const string BRICK_T = "BRICK_T";
	public const string BRICK_J = "BRICK_J";
	public const string BRICK_L = "BRICK_L";
	public const string BRICK_S = "BRICK_S";
	public const string BRICK_Z = "BRICK_Z";
	
	// Brick Packs
	public const string _DEFAULT_PACK = "_DEFAULT_PACK";
	/// <summary>
	/// Pack entries start with an underscore, so plain concatenation after a brick base name gives
	/// a full key with one separator. For example, BRICK_S plus _PETRIFIED_PACK gives
	/// "BRICK_S_PETRIFIED_PACK". Without the leading underscore the result would be
	/// "BRICK_SPETRIFIED_PACK", which matches no entry here.
	/// </summary>
	public const string _PETRIFIED_PACK = "_PETRIFIED_PACK";
	/// <summary>
	/// The petrified packs have no _PREVIEW keys among the brick entries below. The packs that do
	/// have one are CANDY, CHRISTMAS, DEFAULT, DIAMOND, GALAXY, HALLOWEEN, HOLOGRAM and the spring
	/// value. So appending _PREVIEW after a petrified suffix gives a string with no matching entry.
	/// </summary>
	public const string _PETRIFIED_DESERT_PACK = "_PETRIFIED_DESERT_PACK";
	public const string _PETRIFIED_ICE_PACK = "_PETRIFIED_ICE_PACK";
	/// <summary>
	/// Among the explicit brick keys, only the three mystery bricks have an _ICE_PACK form, such as
	/// "BRICK_MYSTERY_02_ICE_PACK". None of the seven shape bases has one, so BRICK_I plus
	/// _ICE_PACK matches no entry in this class.
	/// </summary>
	public const string _ICE_PACK = "_ICE_PACK";
	public const string _CHRISTMAS_PACK = "_CHRISTMAS_PACK";
	public const string _DIAMOND_PACK = "_DIAMOND_PACK";
	public const string _HOLOGRAM_PACK = "_HOLOGRAM_PACK";
	public const string _CANDY_PACK = "_CANDY_PACK";
	public const string _GALAXY_PACK = "_GALAXY_PACK";
	/// <summary>
	/// The name says EASTER but the value is "_SPRING_PACK", so every key built from it reads
	/// SPRING. For example, BRICK_Z plus _EASTER_PACK gives "BRICK_Z_SPRING_PACK", which equals
	/// BRICK_Z_SPRING_PACK below. A text search for EASTER will not find those keys.
	/// </summary>
	public const string _EASTER_PACK = "_SPRING_PACK";
	public const string _HALLOWEEN_PACK = "_HALLOWEEN_PACK";
	/// <summary>
	/// This entry has no leading underscore, and its text differs from _GALAXY_PACK, so the two are
	/// separate keys. Appending it to a brick base name gives no key listed in this class.
	/// </summary>
	public const string BRICK_PACK_GALAXY = "BRICK_PACK_GALAXY";
	/// <summary>
	/// _IVY and _NO_ROTATE are suffixes like the pack entries. Each of the seven shapes and each of
	/// the three mystery bricks has both forms below, for example "BRICK_J_IVY" and
	/// "BRICK_MYSTERY_03_NO_ROTATE".
	/// </summary>
	public const string _IVY = "_IVY";

	public const string _NO_ROTATE = "_NO_ROTATE";

	/// <summary>
	/// The decoration container suffixes also follow a brick base name. For example, BRICK_L plus
	/// _EDGE_DECORATION_CONTAINER gives "BRICK_L_EDGE_DECORATION_CONTAINER". Every shape and every
	/// two-digit mystery brick has both the edge and the front form.
	/// </summary>
	public const string _EDGE_DECORATION_CONTAINER = "_EDGE_DECORATION_CONTAINER";
	public const string _FRONT_DECORATION_CONTAINER = "_FRONT_DECORATION_CONTAINER";
	/// <summary>
	/// Entries ending in an underscore are prefixes. GRASS_, MOSS_, SNOW_, MOSS_DESERT_ and
	/// GRASS_LARGE_ differ from the full keys GRASS, MOSS, SNOW, MOSS_DESERT and GRASS_LARGE
	/// further down only by that trailing underscore. Because of it they are different strings, and
	/// a lookup with one will not find the other.
	/// </summary>
	public const string GRASS_ = "GRASS_";
	public const string MOSS_ = "MOSS_";
	public const string SNOW_ = "SNOW_";
	public const string MOSS_DESERT_ = "MOSS_DESERT_";
	public const string GRASS_LARGE_ = "GRASS_LARGE_";
	/// <summary>
	/// The same prefix-versus-key split holds here: "EASTER_GRASS_" and "EASTER_GRASS" are two
	/// distinct strings. EASTER_DECORATION_ and HALLOWEEN_DECORATION_ likewise each pair with an
	/// underscore-free entry in the lower block.
	/// </summary>
	public const string EASTER_GRASS_ = "EASTER_GRASS_";
	public const string EASTER_DECORATION_ = "EASTER_DECORATION_";
	public const string HALLOWEEN_DECORATION_ = "HALLOWEEN_DECORATION_";
	public const string GRAVEL = "GRAVEL";
	public const string TRAIL = "TRAIL";
	/// <summary>
	/// The mystery brick bases use two digits, 01 to 03. The BRICK_MYSTERY_1, _2 and _3 entries
	/// below are different strings, since "BRICK_MYSTERY_01" is not equal to "BRICK_MYSTERY_1". The
	/// pack, ivy, rotate and decoration keys for mystery bricks are all built on the two-digit
	/// form.
	/// </summary>
	public const string BRICK_MYSTERY_01 = "BRICK_MYSTERY_01";
	public const string BRICK_MYSTERY_02 = "BRICK_MYSTERY_02";
	public const string BRICK_MYSTERY_03 = "BRICK_MYSTERY_03";
	public const string ROOF_01 = "ROOF_01";
	public const string ROOF_02 = "ROOF_02";
	public const string BRICK_GUIDE = "BRICK_GUIDE";
	public const string BRICK_IMPACT_DUST = "BRICK_IMPACT_DUST";
	public const string COUNTDOWN_MESSAGE = "COUNTDOWN_MESSAGE";
	public const string WIN_COUNTDOWN_RACE = "WIN_COUNTDOWN_RACE";
	/// <summary>
	/// Appending "LB_P", "LB_R" or "LB_S" to this prefix gives the three LEADERBOARD_MODE_BUTTON_
	/// keys declared below. No other suffix for it appears in this class.
	/// </summary>
	public const string LEADERBOARD_MODE_BUTTON_ = "LEADERBOARD_MODE_BUTTON_";
	public const string LEADERBOARD_ENTRY = "LEADERBOARD_ENTRY";
	public const string LEADERBOARD_ENTRY_SELF = "LEADERBOARD_ENTRY_SELF";
	public const string LEADERBOARD_SPINNER = "LEADERBOARD_SPINNER";
	/// <summary>
	/// Each button exists once per input family, PC, XBOX and PLAYSTATION, with that word as the
	/// last part of the name. No constant holds a shared stem, so each of the six previous/next
	/// variants is written in full.
	/// </summary>
	public const string LEADERBOARD_BUTTON_PREVIOUS_PC = "LEADERBOARD_BUTTON_PREVIOUS_PC";
	public const string LEADERBOARD_BUTTON_PREVIOUS_XBOX = "LEADERBOARD_BUTTON_PREVIOUS_XBOX";
	public const string LEADERBOARD_BUTTON_PREVIOUS_PLAYSTATION = "LEADERBOARD_BUTTON_PREVIOUS_PLAYSTATION";
	public const string LEADERBOARD_BUTTON_NEXT_PC = "LEADERBOARD_BUTTON_NEXT_PC";
	public const string LEADERBOARD_BUTTON_NEXT_XBOX = "LEADERBOARD_BUTTON_NEXT_XBOX";
	public const string LEADERBOARD_BUTTON_NEXT_PLAYSTATION = "LEADERBOARD_BUTTON_NEXT_PLAYSTATION";
	public const string MODE_SELECT_PANEL = "MODE_SELECT_PANEL";
	/// <summary>
	/// Mode items take ANY, PUZZLE, RACE or SURVIVAL after this prefix, and difficulty items take
	/// ANY, EASY, NORMAL or PRO. Cup items take BIG, QUICK_MATCH, SUPER or TINY. The cup prefix
	/// uses QUICK_MATCH where the trophy, deco and difficulty-image prefixes use ONLINE, so one
	/// suffix cannot be reused across all of them.
	/// </summary>
	public const string MODE_SELECT_MODE_ITEM_ = "MODE_SELECT_MODE_ITEM_";
	public const string MODE_SELECT_DIFFICULTY_ITEM_ = "MODE_SELECT_DIFFICULTY_ITEM_";
	public const string MODE_SELECT_CUP_ITEM_ = "MODE_SELECT_CUP_ITEM_";
	/// <summary>
	/// CHARACTER_SELECT_ITEM_ with the trailing underscore and CHARACTER_SELECT_ITEM below are
	/// distinct strings. BRICK_PACK_SELECT_ITEM_ has no suffixed entry in this class.
	/// </summary>
	public const string CHARACTER_SELECT_ITEM_ = "CHARACTER_SELECT_ITEM_";
	public const string BRICK_PACK_SELECT_ITEM_ = "BRICK_PACK_SELECT_ITEM_";
	public const string SINGLE_PLAYER_SELECT_BUTTON = "SINGLE_PLAYER_SELECT_BUTTON";
	public const string SINGLE_PLAYER_SELECT_BUTTON_CUP = "SINGLE_PLAYER_SELECT_BUTTON_CUP";
	public const string SINGLE_PLAYER_SELECT_BUTTON_ENDLESS = "SINGLE_PLAYER_SELECT_BUTTON_ENDLESS";
	public const string LEVEL_RANK_INFO = "LEVEL_RANK_INFO";
	public const string FLOOR_RACE = "FLOOR_RACE";
	public const string FLOOR_RACE_ENDLESS = "FLOOR_RACE_ENDLESS";
	public const string FLOOR_AUTO_BUILD = "FLOOR_AUTO_BUILD";
	public const string FLOOR_LWS = "FLOOR_LWS";

	/// <summary>
	/// This is a whole key. No _PETRIFIED_BRICK suffix is declared, so it is not FLOOR_LWS joined
	/// to another constant.
	/// </summary>
	public const string FLOOR_LWS_PETRIFIED_BRICK = "FLOOR_LWS_PETRIFIED_BRICK";

	public const string FLOOR_PUZZLE_FILLER_01 = "FLOOR_PUZZLE_FILLER_01";
	public const string FLOOR_PUZZLE_HARD = "FLOOR_PUZZLE_HARD";
	public const string FLOOR_PUZZLE_NO_ROTATE = "FLOOR_PUZZLE_NO_ROTATE";
	public const string FLOOR_PUZZLE_LONG_I = "FLOOR_PUZZLE_LONG_I";
	public const string FLOOR_PUZZLE_BAK = "FLOOR_PUZZLE_BAK";
	public const string FLOOR_PUZZLE_LOCKS = "FLOOR_PUZZLE_LOCKS";

	public const string FLOOR_OVERHANG_TUTORIAL = "FLOOR_OVERHANG_TUTORIAL";
	public const string FLOOR_OVERHANG_CHALLENGE = "FLOOR_OVERHANG_CHALLENGE";
	/// <summary>
	/// The _J and _J_I variants extend FLOOR_OVERHANG_CHALLENGE by literal text. Because
	/// "FLOOR_OVERHANG_CHALLENGE" is the leading part of both longer values, a starts-with match on
	/// the shorter key also matches the two variants.
	/// </summary>
	public const string FLOOR_OVERHANG_CHALLENGE_J = "FLOOR_OVERHANG_CHALLENGE_J";
	public const string FLOOR_OVERHANG_CHALLENGE_J_I = "FLOOR_OVERHANG_CHALLENGE_J_I";

	// Puzzles
	public const string FLOOR_PUZZLE_LEVEL01 = "FLOOR_PUZZLE_LEVEL01";
    public const string FLOOR_PUZZLE_LARGE_INTRO = "FLOOR_PUZZLE_LARGE_INTRO";
    public const string FLOOR_PUZZLE_NUDGE_TUTORIAL = "FLOOR_PUZZLE_NUDGE_TUTORIAL";
    /// <summary>
    /// The numbered pieces run 01 to 03 with two digits. Each one plus _FLOOR_PUZZLE_BOTTOM gives a
    /// lower-block key. For example, FLOOR_PUZZLE_PIECE_02 plus _FLOOR_PUZZLE_BOTTOM gives
    /// "FLOOR_PUZZLE_PIECE_02_FLOOR_PUZZLE_BOTTOM".
    /// </summary>
    public const string FLOOR_PUZZLE_PIECE_01 = "FLOOR_PUZZLE_PIECE_01";
	public const string FLOOR_PUZZLE_PIECE_02 = "FLOOR_PUZZLE_PIECE_02";
	public const string FLOOR_PUZZLE_PIECE_03 = "FLOOR_PUZZLE_PIECE_03";

	public const string FLOOR_PUZZLE_PRO_CENTER	 = "FLOOR_PUZZLE_PRO_CENTER";
	public const string FLOOR_PUZZLE_PRO_PIECE_TOP	 = "FLOOR_PUZZLE_PRO_PIECE_TOP";
	/// <summary>
	/// Appending a number from 1 to 12 to this prefix gives the twelve pro piece keys. The numbers
	/// have no zero padding and start at 1, so "0" or "13" gives no listed key. Because of the
	/// missing padding, "FLOOR_PUZZLE_PRO_PIECE_1" is the leading part of the 10, 11 and 12 keys,
	/// and a starts-with match on it catches all four.
	/// </summary>
	public const string FLOOR_PUZZLE_PRO_PIECE_		 = "FLOOR_PUZZLE_PRO_PIECE_";
	public const string FLOOR_PUZZLE_PRO_PIECE_1	 = "FLOOR_PUZZLE_PRO_PIECE_1";
	public const string FLOOR_PUZZLE_PRO_PIECE_2	 = "FLOOR_PUZZLE_PRO_PIECE_2";
	public const string FLOOR_PUZZLE_PRO_PIECE_3	 = "FLOOR_PUZZLE_PRO_PIECE_3";
	public const string FLOOR_PUZZLE_PRO_PIECE_4	 = "FLOOR_PUZZLE_PRO_PIECE_4";
	public const string FLOOR_PUZZLE_PRO_PIECE_5	 = "FLOOR_PUZZLE_PRO_PIECE_5";
	public const string FLOOR_PUZZLE_PRO_PIECE_6	 = "FLOOR_PUZZLE_PRO_PIECE_6";
	public const string FLOOR_PUZZLE_PRO_PIECE_7	 = "FLOOR_PUZZLE_PRO_PIECE_7";
	public const string FLOOR_PUZZLE_PRO_PIECE_8	 = "FLOOR_PUZZLE_PRO_PIECE_8";
	public const string FLOOR_PUZZLE_PRO_PIECE_9	 = "FLOOR_PUZZLE_PRO_PIECE_9";
	public const string FLOOR_PUZZLE_PRO_PIECE_10	 = "FLOOR_PUZZLE_PRO_PIECE_10";
	public const string FLOOR_PUZZLE_PRO_PIECE_11	 = "FLOOR_PUZZLE_PRO_PIECE_11";
	public const string FLOOR_PUZZLE_PRO_PIECE_12	 = "FLOOR_PUZZLE_PRO_PIECE_12";

	/// <summary>
	/// This suffix begins with an underscore so that it joins straight onto a piece key. The three
	/// composed bottom keys in the lower block are the only entries in this class that end with it.
	/// </summary>
	public const string _FLOOR_PUZZLE_BOTTOM = "_FLOOR_PUZZLE_BOTTOM";
	public const string FLOOR_PUZZLE = "FLOOR_PUZZLE";
	public const string FLOOR_PUZZLE_PRO = "FLOOR_PUZZLE_PRO";
	public const string FLOOR_PUZZLE_BASIC = "FLOOR_PUZZLE_BASIC";
	public const string FLOOR_PUZZLE_SPARE_UNIT = "FLOOR_PUZZLE_SPARE_UNIT";
	public const string FLOOR_PUZZLE_DOUBLE = "FLOOR_PUZZLE_DOUBLE";
	public const string FLOOR_PUZZLE_SOLID_BRICKS = "FLOOR_PUZZLE_SOLID_BRICKS";
	public const string FLOOR_PUZZLE_SOLID_BRICKS02 = "FLOOR_PUZZLE_SOLID_BRICKS02";
	public const string FLOOR_PUZZLE_NO_ROTATE_NEED = "FLOOR_PUZZLE_NO_ROTATE_NEED";
	public const string FLOOR_PUZZLE_NO_ROTATE_NEED_EASY = "FLOOR_PUZZLE_NO_ROTATE_NEED_EASY";
	public const string FLOOR_PUZZLE_BRIDGE = "FLOOR_PUZZLE_BRIDGE";
	public const string FLOOR_PUZZLE_BRIDGE01 = "FLOOR_PUZZLE_BRIDGE01";
	public const string FLOOR_PUZZLE_BLOCK = "FLOOR_PUZZLE_BLOCK";
	/// <summary>
	/// FLOOR_PUZZLE_ENDLESS_PIECE_ here and FLOOR_PUZZLE_ENDLESS_PIECE below differ only by the
	/// trailing underscore and are separate keys.
	/// </summary>
	public const string FLOOR_PUZZLE_ENDLESS_PIECE_ = "FLOOR_PUZZLE_ENDLESS_PIECE_";
	public const string WIND = "WIND";
	public const string BACKGROUND_GRADIENT = "BACKGROUND_GRADIENT";
	public const string OVERLAY_GRADIENT = "OVERLAY_GRADIENT";

	public const string BACKGROUND_CLOUDS_ENDLESS = "BACKGROUND_CLOUDS_ENDLESS";


	// Wizard selection
	public const string LEVEL_SELECT_ELEMENT = "LEVEL_SELECT_ELEMENT";
	/// <summary>
	/// The selection art follows a MODE_ELEMENT_BACKGROUND and MODE_ELEMENT_WIZARD pattern for
	/// SURVIVAL, RACE and PUZZLE, giving six keys. No constant holds the mode word, so each one is
	/// spelled out.
	/// </summary>
	public const string SURVIVAL_ELEMENT_BACKGROUND = "SURVIVAL_ELEMENT_BACKGROUND";
	public const string RACE_ELEMENT_BACKGROUND = "RACE_ELEMENT_BACKGROUND";
	public const string PUZZLE_ELEMENT_BACKGROUND = "PUZZLE_ELEMENT_BACKGROUND";
	public const string RACE_ELEMENT_WIZARD = "RACE_ELEMENT_WIZARD";
	public const string SURVIVAL_ELEMENT_WIZARD = "SURVIVAL_ELEMENT_WIZARD";
	public const string PUZZLE_ELEMENT_WIZARD = "PUZZLE_ELEMENT_WIZARD";

	public const string LINE_SPELL_CONTAINER = "LINE_SPELL_CONTAINER";
	public const string LINE_SPELL_CONTAINER_PIECE = "LINE_SPELL_CONTAINER_PIECE";
	public const string LINE_SPELL_CHECKPOINT_FLAG = "LINE_SPELL_CHECKPOINT_FLAG";
	/// <summary>
	/// "BRICK_LOST_EFFECT" is the leading part of the _MIST and _PUZZLE values, but both are
	/// declared in full rather than built from a suffix entry.
	/// </summary>
	public const string BRICK_LOST_EFFECT = "BRICK_LOST_EFFECT";
	public const string BRICK_LOST_EFFECT_MIST = "BRICK_LOST_EFFECT_MIST";
	public const string BRICK_LOST_EFFECT_PUZZLE = "BRICK_LOST_EFFECT_PUZZLE";
	public const string SPLASH_PARTICLE = "SPLASH_PARTICLE";
	public const string BLINKING_CROSS = "BLINKING_CROSS";
	public const string TOWER_MOVE_UP_PARTICLE = "TOWER_MOVE_UP_PARTICLE";
	public const string LAST_WIZARD_STANDING_HUD = "LAST_WIZARD_STANDING_HUD";
	public const string RACE_HUD = "RACE_HUD";
	public const string BASE_HUD = "BASE_HUD";
	public const string HUD_BRICKS_VIEW = "HUD_BRICKS_VIEW";
	public const string HUD_BRICKS_LEFT_VIEW = "HUD_BRICKS_LEFT_VIEW";
	/// <summary>
	/// The two leaderboard layers and HUD_BRICKS_LEFT_VIEW all begin with "HUD_BRICKS_", so a
	/// starts-with test on HUD_BRICKS_VIEW matches the background and foreground keys as well as
	/// itself.
	/// </summary>
	public const string HUD_BRICKS_VIEW_LEADERBOARD_BACKGROUND = "HUD_BRICKS_VIEW_LEADERBOARD_BACKGROUND";
	public const string HUD_BRICKS_VIEW_LEADERBOARD_FOREGROUND = "HUD_BRICKS_VIEW_LEADERBOARD_FOREGROUND";
	public const string HUD_NEXT_BRICK_VIEW = "HUD_NEXT_BRICK_VIEW";
	public const string HUD_HIGHSCORE_VIEW = "HUD_HIGHSCORE_VIEW";
	public const string WIZARD_HUD_HEART = "WIZARD_HUD_HEART";
	/// <summary>
	/// This entry opens with an underscore like the suffix entries, yet no key in this class ends
	/// with "_WIZARD_HUD".
	/// </summary>
	public const string _WIZARD_HUD = "_WIZARD_HUD";
	/// <summary>
	/// Light and dark HUD buttons each come in PC, XBOX and PLAYSTATION forms, giving six keys. The
	/// input family is always the final word.
	/// </summary>
	public const string WIZARD_HUD_BUTTON_LIGHT_PC = "WIZARD_HUD_BUTTON_LIGHT_PC";
	public const string WIZARD_HUD_BUTTON_LIGHT_XBOX = "WIZARD_HUD_BUTTON_LIGHT_XBOX";
	public const string WIZARD_HUD_BUTTON_LIGHT_PLAYSTATION = "WIZARD_HUD_BUTTON_LIGHT_PLAYSTATION";
	public const string WIZARD_HUD_BUTTON_DARK_PC = "WIZARD_HUD_BUTTON_DARK_PC";
	public const string WIZARD_HUD_BUTTON_DARK_XBOX = "WIZARD_HUD_BUTTON_DARK_XBOX";
	public const string WIZARD_HUD_BUTTON_DARK_PLAYSTATION = "WIZARD_HUD_BUTTON_DARK_PLAYSTATION";
	public const string WIZARD_HUD_RANK = "WIZARD_HUD_RANK";
	/// <summary>
	/// Unlike its neighbours this is a static field, not a const. Its value is read at run time,
	/// any code can reassign it, and it cannot be used as a switch case label. No key in this class
	/// starts with "WIZARD_" and continues from it.
	/// </summary>
	public static string WIZARD_ = "WIZARD_";
	// Lines
	public const string FINISH_LINE = "FINISH_LINE";
	public const string FINISH_LINE_SINGLE = "FINISH_LINE_SINGLE";
	public const string PACE_LINE = "PACE_LINE";
	public const string SCORE_LINE = "SCORE_LINE";
	/// <summary>
	/// The name ends in PACE_LAYER but the value is "ENDLESS_RACE_PACER". That is the same string
	/// as ENDLESS_RACE_PACER in the lower block, so both names reach one resource.
	/// </summary>
	public const string ENDLESS_RACE_PACE_LAYER = "ENDLESS_RACE_PACER";
	/// <summary>
	/// These suffixes follow line keys. PACE_LINE plus _PERSONAL_BEST gives
	/// "PACE_LINE_PERSONAL_BEST", PACE_LINE plus _ENDLESS_RACE gives "PACE_LINE_ENDLESS_RACE", and
	/// SCORE_LINE plus _ENDLESS_RACE gives "SCORE_LINE_ENDLESS_RACE". All three are declared below.
	/// </summary>
	public const string _PERSONAL_BEST = "_PERSONAL_BEST";
	public const string _ENDLESS_RACE = "_ENDLESS_RACE";

	// Magic
	public const string SPELL_ICON_BG = "SPELL_ICON_BG";
	/// <summary>
	/// The name says DARK but the value is "BLACK_SPELL_SLOT_BG". That equals BLACK_SPELL_SLOT_BG
	/// in the lower block, so any lookup by value treats the two names as one key.
	/// </summary>
	public const string DARK_SPELL_SLOT_BG = "BLACK_SPELL_SLOT_BG";
	/// <summary>
	/// The name says LIGHT but the value is "WHITE_SPELL_SLOT_BG". It is the same string as
	/// WHITE_SPELL_SLOT_BG below.
	/// </summary>
	public const string LIGHT_SPELL_SLOT_BG = "WHITE_SPELL_SLOT_BG";
	/// <summary>
	/// Every spell icon key ends with "_SPELL_ICON" after a leading word. No constant holds that
	/// shared ending, so each icon is written out in full.
	/// </summary>
	public const string BUBBLE_SPELL_ICON = "BUBBLE_SPELL_ICON";
	public const string LARGE_SPELL_ICON = "LARGE_SPELL_ICON";
	public const string MINIBASE_SPELL_ICON = "MINIBASE_SPELL_ICON";
	public const string MYSTERY_SPELL_ICON = "MYSTERY_SPELL_ICON";
	public const string PETRIFY_SPELL_ICON = "PETRIFY_SPELL_ICON";
	public const string IVY_SPELL_ICON = "IVY_SPELL_ICON";
	public const string MIST_SPELL_ICON = "MIST_SPELL_ICON";
	public const string SLOW_SPELL_ICON = "SLOW_SPELL_ICON";
	public const string GRASSY_SPELL_ICON = "GRASSY_SPELL_ICON";
	public const string NO_ROTATE_SPELL_ICON = "NO_ROTATE_SPELL_ICON";
	public const string AUTO_ROTATE_SPELL_ICON = "AUTO_ROTATE_SPELL_ICON";
	public const string FAST_SPELL_ICON = "FAST_SPELL_ICON";
	public const string ICE_SPELL_ICON = "ICE_SPELL_ICON";
	public const string AUTO_BUILD_SPELL_ICON = "AUTO_BUILD_SPELL_ICON";
	public const string GHOST_SPELL_ICON = "GHOST_SPELL_ICON";
	public const string EXTRA_LIFE_SPELL_ICON = "EXTRA_LIFE_SPELL_ICON";
	public const string UNDO_SPELL_ICON = "UNDO_SPELL_ICON";
	public const string SUPER_SPELL_ICON = "SUPER_SPELL_ICON";
	public const string SUPER_DUPER_SPELL_ICON = "SUPER_DUPER_SPELL_ICON";

	// Towers
	public const string TOWER_PIECE_LEFT_01 = "TOWER_PIECE_LEFT_01";
	/// <summary>
	/// Tower pieces pair LEFT and RIGHT with a two-digit number, and only 01 and 02 exist here.
	/// </summary>
	public const string TOWER_PIECE_RIGHT_01 = "TOWER_PIECE_RIGHT_01";
	public const string TOWER_PIECE_LEFT_02 = "TOWER_PIECE_LEFT_02";
	public const string TOWER_PIECE_RIGHT_02 = "TOWER_PIECE_RIGHT_02";

	// Clouds
	public const string BUBBLE2_1 = "BUBBLE2_1";
	/// <summary>
	/// The nine bubble keys combine a first number from 2 to 4 with a second from 1 to 3, joined by
	/// an underscore. BUBBLE on its own is a separate key, not a prefix entry.
	/// </summary>
	public const string BUBBLE2_2 = "BUBBLE2_2";
	public const string BUBBLE2_3 = "BUBBLE2_3";
	public const string BUBBLE3_1 = "BUBBLE3_1";
	public const string BUBBLE3_2 = "BUBBLE3_2";
	public const string BUBBLE3_3 = "BUBBLE3_3";
	public const string BUBBLE4_1 = "BUBBLE4_1";
	public const string BUBBLE4_2 = "BUBBLE4_2";
	public const string BUBBLE4_3 = "BUBBLE4_3";
	public const string BUBBLE = "BUBBLE";


	/// <summary>
	/// Race cloud numbers run from 1 to 10 with no underscore and no padding. So "RACE_CLOUD1" is
	/// the leading part of "RACE_CLOUD10", and a starts-with test on the first catches both. No
	/// constant holds "RACE_CLOUD" alone.
	/// </summary>
	public const string RACE_CLOUD1 = "RACE_CLOUD1";
	public const string RACE_CLOUD2 = "RACE_CLOUD2";
	public const string RACE_CLOUD3 = "RACE_CLOUD3";
	public const string RACE_CLOUD4 = "RACE_CLOUD4";
	public const string RACE_CLOUD5 = "RACE_CLOUD5";
	public const string RACE_CLOUD6 = "RACE_CLOUD6";
	public const string RACE_CLOUD7 = "RACE_CLOUD7";
	public const string RACE_CLOUD8 = "RACE_CLOUD8";
	public const string RACE_CLOUD9 = "RACE_CLOUD9";
	public const string RACE_CLOUD10 = "RACE_CLOUD10";

	public const string PRO_RACE_CLOUD = "PRO_RACE_CLOUD";
	
	/// <summary>
	/// The endless race clouds have only 1 and 2, separate from the ten plain race clouds.
	/// </summary>
	public const string RACE_ENDLESS_CLOUD1 = "RACE_ENDLESS_CLOUD1";
	public const string RACE_ENDLESS_CLOUD2 = "RACE_ENDLESS_CLOUD2"; 

	/// <summary>
	/// This is another static, not const, field: it is settable at run time and cannot be used as a
	/// switch case label.
	/// </summary>
	public static string CURSED_LINE_MIST = "CURSED_LINE_MIST";

	/// <summary>
	/// LWS clouds follow the race cloud pattern, running 1 to 10 with no separator. So "LWS_CLOUD1"
	/// is also the start of "LWS_CLOUD10".
	/// </summary>
	public const string LWS_CLOUD1 = "LWS_CLOUD1";
	public const string LWS_CLOUD2 = "LWS_CLOUD2";
	public const string LWS_CLOUD3 = "LWS_CLOUD3";
	public const string LWS_CLOUD4 = "LWS_CLOUD4";
	public const string LWS_CLOUD5 = "LWS_CLOUD5";
	public const string LWS_CLOUD6 = "LWS_CLOUD6";
	public const string LWS_CLOUD7 = "LWS_CLOUD7";
	public const string LWS_CLOUD8 = "LWS_CLOUD8";
	public const string LWS_CLOUD9 = "LWS_CLOUD9";
	public const string LWS_CLOUD10 = "LWS_CLOUD10";

	/// <summary>
	/// Large clouds exist in two numbered variants each, for race and for LWS.
	/// </summary>
	public const string RACE_LARGE_CLOUD1 = "RACE_LARGE_CLOUD1";
	public const string RACE_LARGE_CLOUD2 = "RACE_LARGE_CLOUD2";

	public const string LWS_LARGE_CLOUD1 = "LWS_LARGE_CLOUD1";
	public const string LWS_LARGE_CLOUD2 = "LWS_LARGE_CLOUD2";

	// Background
	public const string ISLAND_FRONT_BOTTOM_LEFT = "ISLAND_FRONT_BOTTOM_LEFT";
	public const string ISLAND_FRONT_BOTTOM_RIGHT = "ISLAND_FRONT_BOTTOM_RIGHT";
	/// <summary>
	/// The six ISLAND_ bases, front left, right and center, middle left and right, and back center,
	/// each take _DARK or _ENDLESS. That gives twelve lower-block keys. For example,
	/// ISLAND_MIDDLE_BOTTOM_RIGHT plus _DARK gives "ISLAND_MIDDLE_BOTTOM_RIGHT_DARK".
	/// </summary>
	public const string ISLAND_FRONT_BOTTOM_CENTER = "ISLAND_FRONT_BOTTOM_CENTER";
	public const string ISLAND_MIDDLE_BOTTOM_LEFT = "ISLAND_MIDDLE_BOTTOM_LEFT";
	public const string ISLAND_MIDDLE_BOTTOM_RIGHT = "ISLAND_MIDDLE_BOTTOM_RIGHT";
	public const string ISLAND_BACK_BOTTOM_CENTER = "ISLAND_BACK_BOTTOM_CENTER";

	public const string ISLAND_GRADIENT = "ISLAND_GRADIENT";
	public const string PRO_HORIZON = "PRO_HORIZON";

	/// <summary>
	/// These are suffixes for the island bases. "_ENDLESS" is also the leading part of
	/// "_ENDLESS_RACE", so a suffix match on _ENDLESS must compare the whole remaining text to tell
	/// the two apart.
	/// </summary>
	public const string _DARK = "_DARK";
	public const string _ENDLESS = "_ENDLESS";



	/// <summary>
	/// LWS islands come in background and foreground layers, each with a left and a right key, and
	/// have no DARK or ENDLESS forms in this class.
	/// </summary>
	public const string LWS_ISLAND_BACKGROUND_LEFT = "LWS_ISLAND_BACKGROUND_LEFT";
	public const string LWS_ISLAND_BACKGROUND_RIGHT = "LWS_ISLAND_BACKGROUND_RIGHT";

	public const string LWS_ISLAND_FOREGROUND_LEFT = "LWS_ISLAND_FOREGROUND_LEFT";
	public const string LWS_ISLAND_FOREGROUND_RIGHT = "LWS_ISLAND_FOREGROUND_RIGHT";

    /// <summary>
    /// The highlight prefixes end in an underscore. WINNER_HIGHLIGHT and LOSER_HIGHLIGHT without
    /// it, in the lower block, are different strings.
    /// </summary>
    public const string WINNER_HIGHLIGHT_ = "WINNER_HIGHLIGHT_";
    public const string LOSER_HIGHLIGHT_ = "LOSER_HIGHLIGHT_";

	public const string STARRY_SKY = "STARRY_SKY";
	public const string WATER = "WATER";
    /// <summary>
    /// WATERPRO joins its words with no underscore, unlike WATER_ENDLESS. So WATER plus "_PRO"
    /// gives "WATER_PRO", which is not this key.
    /// </summary>
    public const string WATERPRO = "WATERPRO";
	public const string WATER_ENDLESS = "WATER_ENDLESS";
	public const string WAVE = "WAVE";
	public const string WAVE_ENDLESS = "WAVE_ENDLESS";
	public const string LIGHTNING_PART = "LIGHTNING_PART";
	public const string LIGHTNING_FLASH = "LIGHTNING_FLASH";
	/// <summary>
	/// Ruins layers name a depth, MIDDLE, CLOUD_BACK, BACK or FRONT, then a side. Only the middle
	/// layer has a CENTER entry.
	/// </summary>
	public const string RUINS_LAYER_MIDDLE_LEFT = "RUINS_LAYER_MIDDLE_LEFT";
	public const string RUINS_LAYER_MIDDLE_RIGHT = "RUINS_LAYER_MIDDLE_RIGHT";
	public const string RUINS_LAYER_MIDDLE_CENTER = "RUINS_LAYER_MIDDLE_CENTER";
	public const string RUINS_LAYER_CLOUD_BACK_LEFT = "RUINS_LAYER_CLOUD_BACK_LEFT";
	public const string RUINS_LAYER_CLOUD_BACK_RIGHT = "RUINS_LAYER_CLOUD_BACK_RIGHT";
	public const string RUINS_LAYER_BACK_LEFT = "RUINS_LAYER_BACK_LEFT";
	public const string RUINS_LAYER_BACK_RIGHT = "RUINS_LAYER_BACK_RIGHT";
	public const string RUINS_LAYER_FRONT_LEFT = "RUINS_LAYER_FRONT_LEFT";
	public const string RUINS_LAYER_FRONT_RIGHT = "RUINS_LAYER_FRONT_RIGHT";
	
    /// <summary>
    /// The sun and the background gradients each come in plain, PRO and ENDLESS forms. For the sand
    /// background the ENDLESS word sits inside the name, as in "DESERT_ENDLESS_SAND_BACKGROUND",
    /// not at the end.
    /// </summary>
    public const string DESERT_SUN = "DESERT_SUN";
	public const string DESERT_PRO_SUN = "DESERT_PRO_SUN";
	public const string DESERT_ENDLESS_SUN = "DESERT_ENDLESS_SUN";
	public const string DESERT_DISTORTION_MATERIAL = "DESERT_DISTORTION_MATERIAL";
	public const string DESERT_BACKGROUND_GRADIENTS = "DESERT_BACKGROUND_GRADIENTS";
	public const string DESERT_BACKGROUND_PRO_GRADIENTS = "DESERT_BACKGROUND_PRO_GRADIENTS";
	public const string DESERT_BACKGROUND_ENDLESS_GRADIENTS = "DESERT_BACKGROUND_ENDLESS_GRADIENTS";
    public const string DESERT_SAND_FOREGROUND = "DESERT_SAND_FOREGROUND";
    public const string DESERT_ENDLESS_SAND_BACKGROUND = "DESERT_ENDLESS_SAND_BACKGROUND";
    public const string DESERT_SAND_BACKGROUND = "DESERT_SAND_BACKGROUND";
    public const string DESERT_SAND_STORM_BACKGROUND = "DESERT_SAND_STORM_BACKGROUND";
    public const string DESERT_SAND_STORM_FRONT = "DESERT_SAND_STORM_FRONT";
    public const string DESERT_SAND_STORM_BACK = "DESERT_SAND_STORM_BACK";
    /// <summary>
    /// PUZZLE_LASER and PUZZLE_MULTIPLAYER_LASER are separate keys. The pillar key spells PILAR,
    /// and the value matches that spelling exactly.
    /// </summary>
    public const string PUZZLE_LASER = "PUZZLE_LASER";
	public const string PUZZLE_MULTIPLAYER_LASER = "PUZZLE_MULTIPLAYER_LASER";
	public const string PUZZLE_LASER_PILAR = "PUZZLE_LASER_PILAR";

	// UI Stuff
	public const string RECT_BUTTON = "RECT_BUTTON";
	public const string PAUSE_BACKGROUND = "PAUSE_BACKGROUND";
	public const string POPUP_LIST_ITEM = "POPUP_LIST_ITEM";
	public const string BLACK_SCREEN = "BLACK_SCREEN";
	public const string BEAM_SPARK = "BEAM_SPARK";
	/// <summary>
	/// BEAM_ and BEAM_DOWN_ are prefixes. "BEAM_" is also the leading part of BEAM_SPARK,
	/// BEAM_DOWN_ and BEAM_LANE_OVERLAY_, so a starts-with test on BEAM_ matches all of them.
	/// </summary>
	public const string BEAM_ = "BEAM_";
	public const string BEAM_DOWN_ = "BEAM_DOWN_";
	public const string LIGHTNING	= "LIGHTNING";
	public const string BALLOON = "BALLOON";
	public const string BALLOON_STRING = "BALLOON_STRING";
	/// <summary>
	/// The first pop particle has no number, and the later ones use _2 to _4. No
	/// "BUBBLE_POP_PARTICLE_1" key exists.
	/// </summary>
	public const string BUBBLE_POP_PARTICLE = "BUBBLE_POP_PARTICLE";
	public const string BUBBLE_POP_PARTICLE_2 = "BUBBLE_POP_PARTICLE_2";
	public const string BUBBLE_POP_PARTICLE_3 = "BUBBLE_POP_PARTICLE_3";
	public const string BUBBLE_POP_PARTICLE_4 = "BUBBLE_POP_PARTICLE_4";
	public const string MIST = "MIST";
	public const string ORB = "ORB";
	public const string BALLOON_ORB = "BALLOON_ORB";
	public const string ICE_PHYSICS_MATERIAL = "ICE_PHYSICS_MATERIAL";
	public const string BRICK_WATER_MATERIAL = "BRICK_WATER_MATERIAL";
	public const string BRICK_LASER_MATERIAL = "BRICK_LASER_MATERIAL";
	public const string DANGER_MARKER = "DANGER_MARKER";
	public const string BRICK_CLIP_PARTICLE = "BRICK_CLIP_PARTICLE";
	public const string BRICK_SPAWN_POOF = "BRICK_SPAWN_POOF";
	public const string BRICK_SPAWN_POOF_SMALL = "BRICK_SPAWN_POOF_SMALL";
	public const string PUZZLE_PIECE_SPAWN = "PUZZLE_PIECE_SPAWN";

	/// <summary>
	/// BEAM_LANE_OVERLAY_ ends in an underscore, and no suffixed form of it is declared in this
	/// class.
	/// </summary>
	public const string BEAM_LANE_OVERLAY_ = "BEAM_LANE_OVERLAY_";
	public const string WINNER_TEXT = "WINNER_TEXT";
	public const string FINISH_TEXT = "FINISH_TEXT";
	public const string LOSER_TEXT = "LOSER_TEXT";
	public const string DRAW_TEXT = "DRAW_TEXT";
	public const string CHALLENGE_COMPLETE_MESSAGE = "CHALLENGE_COMPLETE_MESSAGE";
	public const string CHALLENGE_FAILED_MESSAGE = "CHALLENGE_FAILED_MESSAGE";
	public const string PUZZLE_COUNT_TEXT = "PUZZLE_COUNT_TEXT";
	public const string WINNER_STARS_PARTICLE = "WINNER_STARS_PARTICLE";
	public const string DESTROY_WIZARD_PARTICLES = "DESTROY_WIZARD_PARTICLES";
	/// <summary>
	/// The value carries an "_EN" ending that the name lacks. It equals BASK_CONTINUE_MESSAGE_EN
	/// below, so the two names share one key.
	/// </summary>
	public const string BASK_CONTINUE_MESSAGE = "BASK_CONTINUE_MESSAGE_EN";
	public const string EXPLOSION_PARTICLE = "EXPLOSION_PARTICLE";
	public const string FIREWORKS_RED = "FIREWORKS_RED";
	public const string FIREWORKS_BLUE = "FIREWORKS_BLUE";
	public const string CONFETTI_1 = "CONFETTI_1";
	public const string CONFETTI_2 = "CONFETTI_2";
	public const string LEAF_PARTICLES_1 = "LEAF_PARTICLES_1";
	public const string LEAF_PARTICLES_2 = "LEAF_PARTICLES_2";
	public const string RAIN_PARTICLES = "RAIN_PARTICLES";
	public const string RAIN_HIT_PARTICLES = "RAIN_HIT_PARTICLES";
	public const string RAIN_PARTICLES_BACKGROUND = "RAIN_PARTICLES_BACKGROUND";
	public const string NET_PLAYER_OBJECT = "NET_PLAYER_OBJECT";
	public const string CREDITS_CONTENT = "CREDITS_CONTENT";
	
	public const string CREDITS_POPUP = "CREDITS_POPUP";
	public const string CREDITS_POPUP_TITLE = "CREDITS_POPUP_TITLE";
	public const string CREDITS_POPUP_NAME = "CREDITS_POPUP_NAME";
	public const string CREDITS_POPUP_DRANOTRO = "CREDITS_POPUP_DRANOTRO";
	public const string KEYBINDING_POPUP = "KEYBINDING_POPUP";
	public const string KEYBINDING_ACTION_ITEM = "KEYBINDING_ACTION_ITEM";
	public const string KEYBINDING_RESET_ITEM = "KEYBINDING_RESET_ITEM";

	public const string ERROR_POPUP = "ERROR_POPUP";
	public const string MESSAGE_POPUP = "MESSAGE_POPUP";
	public const string CONFIRM_POPUP = "CONFIRM_POPUP";
	/// <summary>
	/// The keyboard content key extends the plain content key by "_KEYBOARD". A starts-with test on
	/// CONTROLS_EXPLANATION_POPUP_CONTENT therefore matches both, and CONTROLS_EXPLANATION_POPUP
	/// matches all three.
	/// </summary>
	public const string CONTROLS_EXPLANATION_POPUP = "CONTROLS_EXPLANATION_POPUP";
	public const string CONTROLS_EXPLANATION_POPUP_CONTENT = "CONTROLS_EXPLANATION_POPUP_CONTENT";
	public const string CONTROLS_EXPLANATION_POPUP_CONTENT_KEYBOARD = "CONTROLS_EXPLANATION_POPUP_CONTENT_KEYBOARD";
	/// <summary>
	/// The magic hints come in DARK and LIGHT forms for PC, XBOX and PLAYSTATION, six keys in all.
	/// Note the XBOX line is written with no space before the equals sign, which changes nothing.
	/// </summary>
	public const string CONTROLS_EXPLANATION_MAGIC_DARK_PC = "CONTROLS_EXPLANATION_MAGIC_DARK_PC";
	public const string CONTROLS_EXPLANATION_MAGIC_DARK_XBOX= "CONTROLS_EXPLANATION_MAGIC_DARK_XBOX";
	public const string CONTROLS_EXPLANATION_MAGIC_DARK_PLAYSTATION = "CONTROLS_EXPLANATION_MAGIC_DARK_PLAYSTATION";
	public const string CONTROLS_EXPLANATION_MAGIC_LIGHT_PC = "CONTROLS_EXPLANATION_MAGIC_LIGHT_PC";
	public const string CONTROLS_EXPLANATION_MAGIC_LIGHT_XBOX = "CONTROLS_EXPLANATION_MAGIC_LIGHT_XBOX";
	public const string CONTROLS_EXPLANATION_MAGIC_LIGHT_PLAYSTATION = "CONTROLS_EXPLANATION_MAGIC_LIGHT_PLAYSTATION";
	/// <summary>
	/// These three names say ROTATE but their values say NUDGE_ROTATE. Each equals one of the
	/// CONTROLS_EXPLANATION_NUDGE_ROTATE_ entries below, so each pair reaches one resource.
	/// </summary>
	public const string CONTROLS_EXPLANATION_ROTATE_PC = "CONTROLS_EXPLANATION_NUDGE_ROTATE_PC"; 
	public const string CONTROLS_EXPLANATION_ROTATE_XBOX = "CONTROLS_EXPLANATION_NUDGE_ROTATE_XBOX";
	public const string CONTROLS_EXPLANATION_ROTATE_PLAYSTATION = "CONTROLS_EXPLANATION_NUDGE_ROTATE_PLAYSTATION";
	/// <summary>
	/// Movement hints have two numbered keys, _1 and _2, for PLAYSTATION and XBOX. PC has a single
	/// key with no number, so selection code cannot apply the same numbering to all three.
	/// </summary>
	public const string CONTROLS_EXPLANATION_MOVE_PLAYSTATION_1 = "CONTROLS_EXPLANATION_MOVE_PLAYSTATION_1";
	public const string CONTROLS_EXPLANATION_MOVE_PLAYSTATION_2 = "CONTROLS_EXPLANATION_MOVE_PLAYSTATION_2";
	public const string CONTROLS_EXPLANATION_MOVE_XBOX_1 = "CONTROLS_EXPLANATION_MOVE_XBOX_1";
	public const string CONTROLS_EXPLANATION_MOVE_XBOX_2 = "CONTROLS_EXPLANATION_MOVE_XBOX_2";
	public const string CONTROLS_EXPLANATION_MOVE_PC = "CONTROLS_EXPLANATION_MOVE_PC";
	/// <summary>
	/// Nudge hints pair L and R with each input family, six keys, always with the side before the
	/// family word.
	/// </summary>
	public const string CONTROLS_EXPLANATION_NUDGE_L_PLAYSTATION = "CONTROLS_EXPLANATION_NUDGE_L_PLAYSTATION";
	public const string CONTROLS_EXPLANATION_NUDGE_R_PLAYSTATION = "CONTROLS_EXPLANATION_NUDGE_R_PLAYSTATION";
	public const string CONTROLS_EXPLANATION_NUDGE_L_XBOX = "CONTROLS_EXPLANATION_NUDGE_L_XBOX";
	public const string CONTROLS_EXPLANATION_NUDGE_R_XBOX = "CONTROLS_EXPLANATION_NUDGE_R_XBOX";
	public const string CONTROLS_EXPLANATION_NUDGE_R_PC = "CONTROLS_EXPLANATION_NUDGE_R_PC";
	public const string CONTROLS_EXPLANATION_NUDGE_L_PC = "CONTROLS_EXPLANATION_NUDGE_L_PC";


	public const string EXPLANATION_POPUP = "EXPLANATION_POPUP";
	public const string EXPLANATION_OVERVIEW_POPUP = "EXPLANATION_OVERVIEW_POPUP";
	/// <summary>
	/// EXPLANATION_OVERVIEW_ITEM is the leading part of EXPLANATION_OVERVIEW_ITEM_CONTROLS, and
	/// likewise "EXPLANATION_OVERVIEW_" begins both the popup and item keys.
	/// </summary>
	public const string EXPLANATION_OVERVIEW_ITEM = "EXPLANATION_OVERVIEW_ITEM";
	public const string EXPLANATION_OVERVIEW_ITEM_CONTROLS = "EXPLANATION_OVERVIEW_ITEM_CONTROLS";
	public const string EXPLANATION_ICON_MAGIC_DISABLED = "EXPLANATION_ICON_MAGIC_DISABLED";
	public const string EXPLANATION_ICON_IVY = "EXPLANATION_ICON_IVY";
	public const string EXPLANATION_ICON_UNDO = "EXPLANATION_ICON_UNDO";
	
	public const string EXPLANATION_OVERLAY = "EXPLANATION_OVERLAY";
	public const string PAGINATION = "PAGINATION";
	public const string HOST_MIGRATION_POPUP = "HOST_MIGRATION_POPUP";
	public const string EXPLANATION_MODE_IMAGE_RACE = "EXPLANATION_MODE_IMAGE_RACE";
	public const string EXPLANATION_MODE_IMAGE_RACE_SINGLE_PLAYER = "EXPLANATION_MODE_IMAGE_RACE_SINGLE_PLAYER";
	public const string EXPLANATION_MODE_IMAGE_SURVIVAL = "EXPLANATION_MODE_IMAGE_SURVIVAL";
	/// <summary>
	/// "EXPLANATION_MODE_IMAGE_SURVIVAL" is the leading part of both explanation variants, and the
	/// easy one adds "_EASY" after "_EXPLANATIONS". A starts-with test on the plain survival key
	/// matches all three.
	/// </summary>
	public const string EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS_EASY = "EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS_EASY";
	public const string EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS = "EXPLANATION_MODE_IMAGE_SURVIVAL_EXPLANATIONS";
	public const string EXPLANATION_MODE_IMAGE_PUZZLE = "EXPLANATION_MODE_IMAGE_PUZZLE";
	/// <summary>
	/// This prefix takes BIG, EASY, NORMAL, ONLINE, PRO, SUPER or TINY to give the seven difficulty
	/// image keys below. For example, plus "PRO" it gives "EXPLANATION_DIFFICULTY_IMAGE_PRO".
	/// </summary>
	public const string EXPLANATION_DIFFICULTY_IMAGE_ = "EXPLANATION_DIFFICULTY_IMAGE_";
	/// <summary>
	/// _PREVIEW goes after a brick pack key. For example, BRICK_O plus _HOLOGRAM_PACK plus _PREVIEW
	/// gives "BRICK_O_HOLOGRAM_PACK_PREVIEW". Only the eight packs listed with previews produce a
	/// declared key.
	/// </summary>
	public const string _PREVIEW = "_PREVIEW";

	// Materials
	public const string RANK_NUMBER_MATERIAL = "RANK_NUMBER_MATERIAL_";
	/// <summary>
	/// RANK_NUMBER_MATERIAL and RANK_TEXT_MATERIAL have no trailing underscore in their names, but
	/// their values end in one. Appending a digit from 1 to 4 gives the declared keys:
	/// RANK_TEXT_MATERIAL plus "3" gives "RANK_TEXT_MATERIAL_3". "0" or "5" gives no key here.
	/// </summary>
	public const string RANK_TEXT_MATERIAL = "RANK_TEXT_MATERIAL_";
	/// <summary>
	/// The count message prefixes take digits 0 to 3, unlike the rank materials, which run 1 to 4.
	/// For example, COUNT_MESSAGE_TEXT_BACK_MATERIAL_ plus "0" gives
	/// "COUNT_MESSAGE_TEXT_BACK_MATERIAL_0".
	/// </summary>
	public const string COUNT_MESSAGE_TEXT_FRONT_MATERIAL_ = "COUNT_MESSAGE_TEXT_FRONT_MATERIAL_";
	public const string COUNT_MESSAGE_TEXT_BACK_MATERIAL_ = "COUNT_MESSAGE_TEXT_BACK_MATERIAL_";
	/// <summary>
	/// The winner, draw and loser materials are whole keys without a trailing underscore. Appending
	/// a digit to them gives no declared key, and the numbered count prefixes do not produce them.
	/// </summary>
	public const string COUNT_MESSAGE_TEXT_WINNER_FRONT_MATERIAL = "COUNT_MESSAGE_TEXT_WINNER_FRONT_MATERIAL";
	public const string COUNT_MESSAGE_TEXT_WINNER_BACK_MATERIAL = "COUNT_MESSAGE_TEXT_WINNER_BACK_MATERIAL";
	public const string COUNT_MESSAGE_TEXT_DRAW_FRONT_MATERIAL = "COUNT_MESSAGE_TEXT_DRAW_FRONT_MATERIAL";
	public const string COUNT_MESSAGE_TEXT_DRAW_BACK_MATERIAL = "COUNT_MESSAGE_TEXT_DRAW_BACK_MATERIAL";
	public const string COUNT_MESSAGE_TEXT_LOSER_FRONT_MATERIAL = "COUNT_MESSAGE_TEXT_LOSER_FRONT_MATERIAL";
	public const string COUNT_MESSAGE_TEXT_LOSER_BACK_MATERIAL = "COUNT_MESSAGE_TEXT_LOSER_BACK_MATERIAL";
	public const string SINGLE_PLAYER_SELECT_MASK_MATERIAL = "SINGLE_PLAYER_SELECT_MASK_MATERIAL";
	
	public const string END_GAME_POPUP = "END_GAME_POPUP";
	public const string WIN_GAME_POPUP_MENU_ITEM = "WIN_GAME_POPUP_MENU_ITEM";
	/// <summary>
	/// The settings list items differ only by their kind word, MULTIPLE, TOGGLE, POPUP, SLIDER or
	/// APPLY, between "SETTINGS_LIST_" and "_ITEM".
	/// </summary>
	public const string SETTINGS_LIST_MULTIPLE_ITEM = "SETTINGS_LIST_MULTIPLE_ITEM";
	public const string SETTINGS_LIST_TOGGLE_ITEM = "SETTINGS_LIST_TOGGLE_ITEM";
	public const string SETTINGS_LIST_POPUP_ITEM = "SETTINGS_LIST_POPUP_ITEM";
	public const string SETTINGS_LIST_SLIDER_ITEM = "SETTINGS_LIST_SLIDER_ITEM";
	public const string SETTINGS_LIST_APPLY_ITEM = "SETTINGS_LIST_APPLY_ITEM";
	/// <summary>
	/// SETTINGS_FLAG_ is a prefix, and SETTINGS_FLAG below, without the underscore, is a different
	/// key.
	/// </summary>
	public const string SETTINGS_FLAG_ = "SETTINGS_FLAG_";
	public const string WORLD_SELECT_LIST_ITEM = "WORLD_SELECT_LIST_ITEM";
	public const string SETTINGS_PAGE_CONTAINER = "SETTINGS_PAGE_CONTAINER";


	// Enemy Towers
	public const string ENEMY_TOWER_LEVEL_01 = "ENEMY_TOWER_LEVEL_01";
	/// <summary>
	/// Enemy tower levels use two digits from 01 to 13, so a level number must be padded. For
	/// example, 7 formatted with "00" gives "07", and "ENEMY_TOWER_LEVEL_" plus "07" gives
	/// ENEMY_TOWER_LEVEL_07. Unpadded, "ENEMY_TOWER_LEVEL_7" matches no key.
	/// </summary>
	public const string ENEMY_TOWER_LEVEL_02 = "ENEMY_TOWER_LEVEL_02";
	public const string ENEMY_TOWER_LEVEL_03 = "ENEMY_TOWER_LEVEL_03";
	public const string ENEMY_TOWER_LEVEL_04 = "ENEMY_TOWER_LEVEL_04";
	public const string ENEMY_TOWER_LEVEL_05 = "ENEMY_TOWER_LEVEL_05";
	public const string ENEMY_TOWER_LEVEL_06 = "ENEMY_TOWER_LEVEL_06";
	public const string ENEMY_TOWER_LEVEL_07 = "ENEMY_TOWER_LEVEL_07";
	public const string ENEMY_TOWER_LEVEL_08 = "ENEMY_TOWER_LEVEL_08";
	public const string ENEMY_TOWER_LEVEL_09 = "ENEMY_TOWER_LEVEL_09";
	public const string ENEMY_TOWER_LEVEL_10 = "ENEMY_TOWER_LEVEL_10";
	public const string ENEMY_TOWER_LEVEL_11 = "ENEMY_TOWER_LEVEL_11";
	public const string ENEMY_TOWER_LEVEL_12 = "ENEMY_TOWER_LEVEL_12";
    public const string ENEMY_TOWER_LEVEL_13 = "ENEMY_TOWER_LEVEL_13";

	public const string WAVE_MESSAGE = "WAVE_MESSAGE";
	
	// UI Icon
	public const string MUSIC_ICON = "MUSIC_ICON";
	public const string SFX_ICON = "SFX_ICON";
	/// <summary>
	/// PS4_SFX_ICON is a separate key from SFX_ICON, and it is the only icon here that opens with a
	/// platform word.
	/// </summary>
	public const string PS4_SFX_ICON = "PS4_SFX_ICON";
	public const string CREDITS_ICON = "CREDITS_ICON";
	public const string LANGAUGE_ICON = "LANGAUGE_ICON";
	public const string KEYBINDING_ICON = "KEYBINDING_ICON";
	public const string NAVIGATION_MENU_ITEM_YELLOW_LEFT = "NAVIGATION_MENU_ITEM_YELLOW_RIGHT";
	public const string NAVIGATION_MENU_ITEM_YELLOW = "NAVIGATION_MENU_ITEM_YELLOW";
	public const string NAVIGATION_MENU_ITEM_RED = "NAVIGATION_MENU_ITEM_RED";
	public const string EXPLANATIONS_ICON = "EXPLANATIONS_ICON";
	public const string GENDER_ICON = "GENDER_ICON";
	public const string STATS_ICON = "STATS_ICON";
	public const string QUALITY_ICON = "QUALITY_ICON";
	public const string RESOLUTION_ICON = "RESOLUTION_ICON";
	public const string FULL_SCREEN_ICON = "FULL_SCREEN_ICON";
	public const string V_SYNC_ICON = "V_SYNC_ICON";
    public const string DIFFICULTY_ITEM_MATERIAL = "DIFFICULTY_ITEM_MATERIAL";
    public const string ASPECT_RATIO_OVERLAY = "ASPECT_RATIO_OVERLAY";
	
	public const string STATS_POPUP = "STATS_POPUP";
	/// <summary>
	/// The stats popup item keys all begin "STATS_POPUP_" and end "_ITEM", with STATS, STATS_SUB,
	/// OTHER_STATS, CUP_STATS and CUP_SUB_STATS between. Only the plain stats pair differs by SUB.
	/// </summary>
	public const string STATS_POPUP_STATS_ITEM = "STATS_POPUP_STATS_ITEM";
	public const string STATS_POPUP_STATS_SUBITEM = "STATS_POPUP_STATS_SUBITEM";
	public const string STATS_POPUP_OTHER_STATS_ITEM = "STATS_POPUP_OTHER_STATS_ITEM";
	public const string STATS_POPUP_CUP_STATS_ITEM = "STATS_POPUP_CUP_STATS_ITEM";
	public const string STATS_POPUP_CUP_SUB_STATS_ITEM = "STATS_POPUP_CUP_SUB_STATS_ITEM";
	public const string GAME_INFO_POPUP = "GAME_INFO_POPUP";
	public const string GAME_INFO_BUTTON_POPUP = "GAME_INFO_BUTTON_POPUP";
	public const string PLAYER_OVERVIEW_ITEM = "PLAYER_OVERVIEW_ITEM";
	/// <summary>
	/// PLAYER_OVERVIEW_AVATAR_ is a prefix, and PLAYER_OVERVIEW_AVATAR below is a different string
	/// without the trailing underscore.
	/// </summary>
	public const string PLAYER_OVERVIEW_AVATAR_ = "PLAYER_OVERVIEW_AVATAR_";
	/// <summary>
	/// Four font keys are declared, each beginning "FONTS_". Two of them share the HANS_SANS stem,
	/// one ending in BOLD and one in KR.
	/// </summary>
	public const string FONTS_MEIRYO_BOLD = "FONTS_MEIRYO_BOLD";
	public const string FONTS_HANS_SANS_BOLD = "FONTS_HANS_SANS_BOLD";
	public const string FONTS_HANS_SANS_KR = "FONTS_HANS_SANS_KR";
	public const string FONTS_MYRIAD = "FONTS_MYRIAD";

	public const string LEVEL_UPDATE_POPUP = "LEVEL_UPDATE_POPUP";
	/// <summary>
	/// The POSITIVE name maps to the value "LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE", the same as
	/// LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE below. Only the NEGATIVE form carries its word in the
	/// value.
	/// </summary>
	public const string LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE_POSITIVE = "LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE";
	public const string LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE_NEGATIVE = "LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE_NEGATIVE";
	/// <summary>
	/// The rank item has a plain key plus SELF and OFFLINE forms. The plain key is the leading part
	/// of both, so starts-with matching on it catches all three.
	/// </summary>
	public const string LEVEL_UPDATE_PLAYER_RANK_ITEM = "LEVEL_UPDATE_PLAYER_RANK_ITEM";
	public const string LEVEL_UPDATE_PLAYER_RANK_ITEM_SELF = "LEVEL_UPDATE_PLAYER_RANK_ITEM_SELF";
	public const string LEVEL_UPDATE_PLAYER_RANK_ITEM_OFFLINE = "LEVEL_UPDATE_PLAYER_RANK_ITEM_OFFLINE";
	public const string TOURNAMENT_RESULTS_POPUP = "TOURNAMENT_RESULTS_POPUP";
	public const string TOURNAMENT_WINNER_POPUP = "TOURNAMENT_WINNER_POPUP";
	public const string TOURNAMENT_RESULTS_ITEM = "TOURNAMENT_RESULTS_ITEM";
	public const string TOURNAMENT_RESULTS_DOT = "TOURNAMENT_RESULTS_DOT";
	public const string TOURNAMENT_FADE_OUT_OVERLAY = "TOURNAMENT_FADE_OUT_OVERLAY";
	/// <summary>
	/// The result medals are GOLD, SILVER and BRONZE, with EMPTY as a fourth key in the same
	/// family.
	/// </summary>
	public const string TOURNAMENT_RESULTS_GOLD = "TOURNAMENT_RESULTS_GOLD";
	public const string TOURNAMENT_RESULTS_SILVER = "TOURNAMENT_RESULTS_SILVER";
	public const string TOURNAMENT_RESULTS_BRONZE = "TOURNAMENT_RESULTS_BRONZE";
	public const string TOURNAMENT_RESULTS_EMPTY = "TOURNAMENT_RESULTS_EMPTY";
	/// <summary>
	/// Both trophy prefixes take BIG, ONLINE, SUPER or TINY, giving the eight trophy keys below.
	/// For example, TOURNAMENT_WINNER_TROPHY_ plus "TINY" gives "TOURNAMENT_WINNER_TROPHY_TINY".
	/// </summary>
	public const string TOURNAMENT_WINNER_TROPHY_ = "TOURNAMENT_WINNER_TROPHY_";
	public const string TOURNAMENT_RESULTS_TROPHY_ = "TOURNAMENT_RESULTS_TROPHY_";
	/// <summary>
	/// CUP_DECO_ takes the same four endings as the trophies: BIG, ONLINE, SUPER and TINY.
	/// </summary>
	public const string CUP_DECO_ = "CUP_DECO_";
	public const string SPINNER = "SPINNER";

	/// <summary>
	/// GHOST_1 and GHOST_2 are static fields, not const, so their values can change at run time and
	/// they cannot appear as switch case labels.
	/// </summary>
	public static string GHOST_1 = "GHOST_1";
	public static string GHOST_2 = "GHOST_2";

	/// <summary>
	/// The mode titles end in EASY, NORMAL or SPECIAL. SPECIAL appears in no other difficulty
	/// family in this class.
	/// </summary>
	public const string MODE_TITLE_EASY = "MODE_TITLE_EASY";
	public const string MODE_TITLE_NORMAL = "MODE_TITLE_NORMAL";
	public const string MODE_TITLE_SPECIAL = "MODE_TITLE_SPECIAL";

	// Registered in InitResourcesCommand and read by the spawners, views and effects.
	public const string BASK_CONTINUE_MESSAGE_EN = "BASK_CONTINUE_MESSAGE_EN";
	/// <summary>
	/// BLACK_SPELL_SLOT_BG holds the same text as DARK_SPELL_SLOT_BG, so the two names refer to one
	/// key.
	/// </summary>
	public const string BLACK_SPELL_SLOT_BG = "BLACK_SPELL_SLOT_BG";
	/// <summary>
	/// Each of the seven shapes has 23 keys here. They are eight packs with previews, three
	/// petrified packs, ivy, no-rotate, and edge and front decoration containers. For example,
	/// BRICK_I plus _DIAMOND_PACK gives this block's BRICK_I_DIAMOND_PACK.
	/// </summary>
	public const string BRICK_I_CANDY_PACK = "BRICK_I_CANDY_PACK";
	public const string BRICK_I_CANDY_PACK_PREVIEW = "BRICK_I_CANDY_PACK_PREVIEW";
	public const string BRICK_I_CHRISTMAS_PACK = "BRICK_I_CHRISTMAS_PACK";
	public const string BRICK_I_CHRISTMAS_PACK_PREVIEW = "BRICK_I_CHRISTMAS_PACK_PREVIEW";
	public const string BRICK_I_DEFAULT_PACK = "BRICK_I_DEFAULT_PACK";
	public const string BRICK_I_DEFAULT_PACK_PREVIEW = "BRICK_I_DEFAULT_PACK_PREVIEW";
	public const string BRICK_I_DIAMOND_PACK = "BRICK_I_DIAMOND_PACK";
	public const string BRICK_I_DIAMOND_PACK_PREVIEW = "BRICK_I_DIAMOND_PACK_PREVIEW";
	public const string BRICK_I_EDGE_DECORATION_CONTAINER = "BRICK_I_EDGE_DECORATION_CONTAINER";
	public const string BRICK_I_FRONT_DECORATION_CONTAINER = "BRICK_I_FRONT_DECORATION_CONTAINER";
	public const string BRICK_I_GALAXY_PACK = "BRICK_I_GALAXY_PACK";
	public const string BRICK_I_GALAXY_PACK_PREVIEW = "BRICK_I_GALAXY_PACK_PREVIEW";
	public const string BRICK_I_HALLOWEEN_PACK = "BRICK_I_HALLOWEEN_PACK";
	public const string BRICK_I_HALLOWEEN_PACK_PREVIEW = "BRICK_I_HALLOWEEN_PACK_PREVIEW";
	public const string BRICK_I_HOLOGRAM_PACK = "BRICK_I_HOLOGRAM_PACK";
	public const string BRICK_I_HOLOGRAM_PACK_PREVIEW = "BRICK_I_HOLOGRAM_PACK_PREVIEW";
	public const string BRICK_I_IVY = "BRICK_I_IVY";
	public const string BRICK_I_NO_ROTATE = "BRICK_I_NO_ROTATE";
	public const string BRICK_I_PETRIFIED_DESERT_PACK = "BRICK_I_PETRIFIED_DESERT_PACK";
	public const string BRICK_I_PETRIFIED_ICE_PACK = "BRICK_I_PETRIFIED_ICE_PACK";
	public const string BRICK_I_PETRIFIED_PACK = "BRICK_I_PETRIFIED_PACK";
	/// <summary>
	/// The spring key is what BRICK_I plus _EASTER_PACK produces, because that constant's value is
	/// "_SPRING_PACK".
	/// </summary>
	public const string BRICK_I_SPRING_PACK = "BRICK_I_SPRING_PACK";
	public const string BRICK_I_SPRING_PACK_PREVIEW = "BRICK_I_SPRING_PACK_PREVIEW";
	public const string BRICK_J_CANDY_PACK = "BRICK_J_CANDY_PACK";
	public const string BRICK_J_CANDY_PACK_PREVIEW = "BRICK_J_CANDY_PACK_PREVIEW";
	public const string BRICK_J_CHRISTMAS_PACK = "BRICK_J_CHRISTMAS_PACK";
	public const string BRICK_J_CHRISTMAS_PACK_PREVIEW = "BRICK_J_CHRISTMAS_PACK_PREVIEW";
	public const string BRICK_J_DEFAULT_PACK = "BRICK_J_DEFAULT_PACK";
	public const string BRICK_J_DEFAULT_PACK_PREVIEW = "BRICK_J_DEFAULT_PACK_PREVIEW";
	public const string BRICK_J_DIAMOND_PACK = "BRICK_J_DIAMOND_PACK";
	public const string BRICK_J_DIAMOND_PACK_PREVIEW = "BRICK_J_DIAMOND_PACK_PREVIEW";
	public const string BRICK_J_EDGE_DECORATION_CONTAINER = "BRICK_J_EDGE_DECORATION_CONTAINER";
	public const string BRICK_J_FRONT_DECORATION_CONTAINER = "BRICK_J_FRONT_DECORATION_CONTAINER";
	public const string BRICK_J_GALAXY_PACK = "BRICK_J_GALAXY_PACK";
	public const string BRICK_J_GALAXY_PACK_PREVIEW = "BRICK_J_GALAXY_PACK_PREVIEW";
	public const string BRICK_J_HALLOWEEN_PACK = "BRICK_J_HALLOWEEN_PACK";
	public const string BRICK_J_HALLOWEEN_PACK_PREVIEW = "BRICK_J_HALLOWEEN_PACK_PREVIEW";
	public const string BRICK_J_HOLOGRAM_PACK = "BRICK_J_HOLOGRAM_PACK";
	public const string BRICK_J_HOLOGRAM_PACK_PREVIEW = "BRICK_J_HOLOGRAM_PACK_PREVIEW";
	public const string BRICK_J_IVY = "BRICK_J_IVY";
	public const string BRICK_J_NO_ROTATE = "BRICK_J_NO_ROTATE";
	public const string BRICK_J_PETRIFIED_DESERT_PACK = "BRICK_J_PETRIFIED_DESERT_PACK";
	public const string BRICK_J_PETRIFIED_ICE_PACK = "BRICK_J_PETRIFIED_ICE_PACK";
	public const string BRICK_J_PETRIFIED_PACK = "BRICK_J_PETRIFIED_PACK";
	public const string BRICK_J_SPRING_PACK = "BRICK_J_SPRING_PACK";
	public const string BRICK_J_SPRING_PACK_PREVIEW = "BRICK_J_SPRING_PACK_PREVIEW";
	public const string BRICK_L_CANDY_PACK = "BRICK_L_CANDY_PACK";
	public const string BRICK_L_CANDY_PACK_PREVIEW = "BRICK_L_CANDY_PACK_PREVIEW";
	public const string BRICK_L_CHRISTMAS_PACK = "BRICK_L_CHRISTMAS_PACK";
	public const string BRICK_L_CHRISTMAS_PACK_PREVIEW = "BRICK_L_CHRISTMAS_PACK_PREVIEW";
	public const string BRICK_L_DEFAULT_PACK = "BRICK_L_DEFAULT_PACK";
	public const string BRICK_L_DEFAULT_PACK_PREVIEW = "BRICK_L_DEFAULT_PACK_PREVIEW";
	public const string BRICK_L_DIAMOND_PACK = "BRICK_L_DIAMOND_PACK";
	public const string BRICK_L_DIAMOND_PACK_PREVIEW = "BRICK_L_DIAMOND_PACK_PREVIEW";
	public const string BRICK_L_EDGE_DECORATION_CONTAINER = "BRICK_L_EDGE_DECORATION_CONTAINER";
	public const string BRICK_L_FRONT_DECORATION_CONTAINER = "BRICK_L_FRONT_DECORATION_CONTAINER";
	public const string BRICK_L_GALAXY_PACK = "BRICK_L_GALAXY_PACK";
	public const string BRICK_L_GALAXY_PACK_PREVIEW = "BRICK_L_GALAXY_PACK_PREVIEW";
	public const string BRICK_L_HALLOWEEN_PACK = "BRICK_L_HALLOWEEN_PACK";
	public const string BRICK_L_HALLOWEEN_PACK_PREVIEW = "BRICK_L_HALLOWEEN_PACK_PREVIEW";
	public const string BRICK_L_HOLOGRAM_PACK = "BRICK_L_HOLOGRAM_PACK";
	public const string BRICK_L_HOLOGRAM_PACK_PREVIEW = "BRICK_L_HOLOGRAM_PACK_PREVIEW";
	public const string BRICK_L_IVY = "BRICK_L_IVY";
	public const string BRICK_L_NO_ROTATE = "BRICK_L_NO_ROTATE";
	public const string BRICK_L_PETRIFIED_DESERT_PACK = "BRICK_L_PETRIFIED_DESERT_PACK";
	public const string BRICK_L_PETRIFIED_ICE_PACK = "BRICK_L_PETRIFIED_ICE_PACK";
	public const string BRICK_L_PETRIFIED_PACK = "BRICK_L_PETRIFIED_PACK";
	public const string BRICK_L_SPRING_PACK = "BRICK_L_SPRING_PACK";
	public const string BRICK_L_SPRING_PACK_PREVIEW = "BRICK_L_SPRING_PACK_PREVIEW";
	/// <summary>
	/// Each two-digit mystery brick has eight keys: DEFAULT, ICE, PETRIFIED, PETRIFIED_ICE, IVY,
	/// NO_ROTATE and the two decoration containers. None has a preview, a petrified desert form or
	/// any of the seasonal packs.
	/// </summary>
	public const string BRICK_MYSTERY_01_DEFAULT_PACK = "BRICK_MYSTERY_01_DEFAULT_PACK";
	public const string BRICK_MYSTERY_01_EDGE_DECORATION_CONTAINER = "BRICK_MYSTERY_01_EDGE_DECORATION_CONTAINER";
	public const string BRICK_MYSTERY_01_FRONT_DECORATION_CONTAINER = "BRICK_MYSTERY_01_FRONT_DECORATION_CONTAINER";
	public const string BRICK_MYSTERY_01_ICE_PACK = "BRICK_MYSTERY_01_ICE_PACK";
	public const string BRICK_MYSTERY_01_IVY = "BRICK_MYSTERY_01_IVY";
	public const string BRICK_MYSTERY_01_NO_ROTATE = "BRICK_MYSTERY_01_NO_ROTATE";
	public const string BRICK_MYSTERY_01_PETRIFIED_ICE_PACK = "BRICK_MYSTERY_01_PETRIFIED_ICE_PACK";
	public const string BRICK_MYSTERY_01_PETRIFIED_PACK = "BRICK_MYSTERY_01_PETRIFIED_PACK";
	public const string BRICK_MYSTERY_02_DEFAULT_PACK = "BRICK_MYSTERY_02_DEFAULT_PACK";
	public const string BRICK_MYSTERY_02_EDGE_DECORATION_CONTAINER = "BRICK_MYSTERY_02_EDGE_DECORATION_CONTAINER";
	public const string BRICK_MYSTERY_02_FRONT_DECORATION_CONTAINER = "BRICK_MYSTERY_02_FRONT_DECORATION_CONTAINER";
	public const string BRICK_MYSTERY_02_ICE_PACK = "BRICK_MYSTERY_02_ICE_PACK";
	public const string BRICK_MYSTERY_02_IVY = "BRICK_MYSTERY_02_IVY";
	public const string BRICK_MYSTERY_02_NO_ROTATE = "BRICK_MYSTERY_02_NO_ROTATE";
	public const string BRICK_MYSTERY_02_PETRIFIED_ICE_PACK = "BRICK_MYSTERY_02_PETRIFIED_ICE_PACK";
	public const string BRICK_MYSTERY_02_PETRIFIED_PACK = "BRICK_MYSTERY_02_PETRIFIED_PACK";
	public const string BRICK_MYSTERY_03_DEFAULT_PACK = "BRICK_MYSTERY_03_DEFAULT_PACK";
	public const string BRICK_MYSTERY_03_EDGE_DECORATION_CONTAINER = "BRICK_MYSTERY_03_EDGE_DECORATION_CONTAINER";
	public const string BRICK_MYSTERY_03_FRONT_DECORATION_CONTAINER = "BRICK_MYSTERY_03_FRONT_DECORATION_CONTAINER";
	public const string BRICK_MYSTERY_03_ICE_PACK = "BRICK_MYSTERY_03_ICE_PACK";
	public const string BRICK_MYSTERY_03_IVY = "BRICK_MYSTERY_03_IVY";
	public const string BRICK_MYSTERY_03_NO_ROTATE = "BRICK_MYSTERY_03_NO_ROTATE";
	public const string BRICK_MYSTERY_03_PETRIFIED_ICE_PACK = "BRICK_MYSTERY_03_PETRIFIED_ICE_PACK";
	public const string BRICK_MYSTERY_03_PETRIFIED_PACK = "BRICK_MYSTERY_03_PETRIFIED_PACK";
	/// <summary>
	/// These single-digit mystery keys are separate from the two-digit bases. No pack or decoration
	/// key in this class is built on them.
	/// </summary>
	public const string BRICK_MYSTERY_1 = "BRICK_MYSTERY_1";
	public const string BRICK_MYSTERY_2 = "BRICK_MYSTERY_2";
	public const string BRICK_MYSTERY_3 = "BRICK_MYSTERY_3";
	public const string BRICK_O_CANDY_PACK = "BRICK_O_CANDY_PACK";
	public const string BRICK_O_CANDY_PACK_PREVIEW = "BRICK_O_CANDY_PACK_PREVIEW";
	public const string BRICK_O_CHRISTMAS_PACK = "BRICK_O_CHRISTMAS_PACK";
	public const string BRICK_O_CHRISTMAS_PACK_PREVIEW = "BRICK_O_CHRISTMAS_PACK_PREVIEW";
	public const string BRICK_O_DEFAULT_PACK = "BRICK_O_DEFAULT_PACK";
	public const string BRICK_O_DEFAULT_PACK_PREVIEW = "BRICK_O_DEFAULT_PACK_PREVIEW";
	public const string BRICK_O_DIAMOND_PACK = "BRICK_O_DIAMOND_PACK";
	public const string BRICK_O_DIAMOND_PACK_PREVIEW = "BRICK_O_DIAMOND_PACK_PREVIEW";
	public const string BRICK_O_EDGE_DECORATION_CONTAINER = "BRICK_O_EDGE_DECORATION_CONTAINER";
	public const string BRICK_O_FRONT_DECORATION_CONTAINER = "BRICK_O_FRONT_DECORATION_CONTAINER";
	public const string BRICK_O_GALAXY_PACK = "BRICK_O_GALAXY_PACK";
	public const string BRICK_O_GALAXY_PACK_PREVIEW = "BRICK_O_GALAXY_PACK_PREVIEW";
	public const string BRICK_O_HALLOWEEN_PACK = "BRICK_O_HALLOWEEN_PACK";
	public const string BRICK_O_HALLOWEEN_PACK_PREVIEW = "BRICK_O_HALLOWEEN_PACK_PREVIEW";
	public const string BRICK_O_HOLOGRAM_PACK = "BRICK_O_HOLOGRAM_PACK";
	public const string BRICK_O_HOLOGRAM_PACK_PREVIEW = "BRICK_O_HOLOGRAM_PACK_PREVIEW";
	public const string BRICK_O_IVY = "BRICK_O_IVY";
	public const string BRICK_O_NO_ROTATE = "BRICK_O_NO_ROTATE";
	public const string BRICK_O_PETRIFIED_DESERT_PACK = "BRICK_O_PETRIFIED_DESERT_PACK";
	public const string BRICK_O_PETRIFIED_ICE_PACK = "BRICK_O_PETRIFIED_ICE_PACK";
	public const string BRICK_O_PETRIFIED_PACK = "BRICK_O_PETRIFIED_PACK";
	public const string BRICK_O_SPRING_PACK = "BRICK_O_SPRING_PACK";
	public const string BRICK_O_SPRING_PACK_PREVIEW = "BRICK_O_SPRING_PACK_PREVIEW";
	public const string BRICK_S_CANDY_PACK = "BRICK_S_CANDY_PACK";
	public const string BRICK_S_CANDY_PACK_PREVIEW = "BRICK_S_CANDY_PACK_PREVIEW";
	public const string BRICK_S_CHRISTMAS_PACK = "BRICK_S_CHRISTMAS_PACK";
	public const string BRICK_S_CHRISTMAS_PACK_PREVIEW = "BRICK_S_CHRISTMAS_PACK_PREVIEW";
	public const string BRICK_S_DEFAULT_PACK = "BRICK_S_DEFAULT_PACK";
	public const string BRICK_S_DEFAULT_PACK_PREVIEW = "BRICK_S_DEFAULT_PACK_PREVIEW";
	public const string BRICK_S_DIAMOND_PACK = "BRICK_S_DIAMOND_PACK";
	public const string BRICK_S_DIAMOND_PACK_PREVIEW = "BRICK_S_DIAMOND_PACK_PREVIEW";
	public const string BRICK_S_EDGE_DECORATION_CONTAINER = "BRICK_S_EDGE_DECORATION_CONTAINER";
	public const string BRICK_S_FRONT_DECORATION_CONTAINER = "BRICK_S_FRONT_DECORATION_CONTAINER";
	public const string BRICK_S_GALAXY_PACK = "BRICK_S_GALAXY_PACK";
	public const string BRICK_S_GALAXY_PACK_PREVIEW = "BRICK_S_GALAXY_PACK_PREVIEW";
	public const string BRICK_S_HALLOWEEN_PACK = "BRICK_S_HALLOWEEN_PACK";
	public const string BRICK_S_HALLOWEEN_PACK_PREVIEW = "BRICK_S_HALLOWEEN_PACK_PREVIEW";
	public const string BRICK_S_HOLOGRAM_PACK = "BRICK_S_HOLOGRAM_PACK";
	public const string BRICK_S_HOLOGRAM_PACK_PREVIEW = "BRICK_S_HOLOGRAM_PACK_PREVIEW";
	public const string BRICK_S_IVY = "BRICK_S_IVY";
	public const string BRICK_S_NO_ROTATE = "BRICK_S_NO_ROTATE";
	public const string BRICK_S_PETRIFIED_DESERT_PACK = "BRICK_S_PETRIFIED_DESERT_PACK";
	public const string BRICK_S_PETRIFIED_ICE_PACK = "BRICK_S_PETRIFIED_ICE_PACK";
	public const string BRICK_S_PETRIFIED_PACK = "BRICK_S_PETRIFIED_PACK";
	public const string BRICK_S_SPRING_PACK = "BRICK_S_SPRING_PACK";
	public const string BRICK_S_SPRING_PACK_PREVIEW = "BRICK_S_SPRING_PACK_PREVIEW";
	public const string BRICK_T_CANDY_PACK = "BRICK_T_CANDY_PACK";
	public const string BRICK_T_CANDY_PACK_PREVIEW = "BRICK_T_CANDY_PACK_PREVIEW";
	public const string BRICK_T_CHRISTMAS_PACK = "BRICK_T_CHRISTMAS_PACK";
	public const string BRICK_T_CHRISTMAS_PACK_PREVIEW = "BRICK_T_CHRISTMAS_PACK_PREVIEW";
	public const string BRICK_T_DEFAULT_PACK = "BRICK_T_DEFAULT_PACK";
	public const string BRICK_T_DEFAULT_PACK_PREVIEW = "BRICK_T_DEFAULT_PACK_PREVIEW";
	public const string BRICK_T_DIAMOND_PACK = "BRICK_T_DIAMOND_PACK";
	public const string BRICK_T_DIAMOND_PACK_PREVIEW = "BRICK_T_DIAMOND_PACK_PREVIEW";
	public const string BRICK_T_EDGE_DECORATION_CONTAINER = "BRICK_T_EDGE_DECORATION_CONTAINER";
	public const string BRICK_T_FRONT_DECORATION_CONTAINER = "BRICK_T_FRONT_DECORATION_CONTAINER";
	public const string BRICK_T_GALAXY_PACK = "BRICK_T_GALAXY_PACK";
	public const string BRICK_T_GALAXY_PACK_PREVIEW = "BRICK_T_GALAXY_PACK_PREVIEW";
	public const string BRICK_T_HALLOWEEN_PACK = "BRICK_T_HALLOWEEN_PACK";
	public const string BRICK_T_HALLOWEEN_PACK_PREVIEW = "BRICK_T_HALLOWEEN_PACK_PREVIEW";
	public const string BRICK_T_HOLOGRAM_PACK = "BRICK_T_HOLOGRAM_PACK";
	public const string BRICK_T_HOLOGRAM_PACK_PREVIEW = "BRICK_T_HOLOGRAM_PACK_PREVIEW";
	public const string BRICK_T_IVY = "BRICK_T_IVY";
	public const string BRICK_T_NO_ROTATE = "BRICK_T_NO_ROTATE";
	public const string BRICK_T_PETRIFIED_DESERT_PACK = "BRICK_T_PETRIFIED_DESERT_PACK";
	public const string BRICK_T_PETRIFIED_ICE_PACK = "BRICK_T_PETRIFIED_ICE_PACK";
	public const string BRICK_T_PETRIFIED_PACK = "BRICK_T_PETRIFIED_PACK";
	public const string BRICK_T_SPRING_PACK = "BRICK_T_SPRING_PACK";
	public const string BRICK_T_SPRING_PACK_PREVIEW = "BRICK_T_SPRING_PACK_PREVIEW";
	public const string BRICK_Z_CANDY_PACK = "BRICK_Z_CANDY_PACK";
	public const string BRICK_Z_CANDY_PACK_PREVIEW = "BRICK_Z_CANDY_PACK_PREVIEW";
	public const string BRICK_Z_CHRISTMAS_PACK = "BRICK_Z_CHRISTMAS_PACK";
	public const string BRICK_Z_CHRISTMAS_PACK_PREVIEW = "BRICK_Z_CHRISTMAS_PACK_PREVIEW";
	public const string BRICK_Z_DEFAULT_PACK = "BRICK_Z_DEFAULT_PACK";
	public const string BRICK_Z_DEFAULT_PACK_PREVIEW = "BRICK_Z_DEFAULT_PACK_PREVIEW";
	public const string BRICK_Z_DIAMOND_PACK = "BRICK_Z_DIAMOND_PACK";
	public const string BRICK_Z_DIAMOND_PACK_PREVIEW = "BRICK_Z_DIAMOND_PACK_PREVIEW";
	public const string BRICK_Z_EDGE_DECORATION_CONTAINER = "BRICK_Z_EDGE_DECORATION_CONTAINER";
	public const string BRICK_Z_FRONT_DECORATION_CONTAINER = "BRICK_Z_FRONT_DECORATION_CONTAINER";
	public const string BRICK_Z_GALAXY_PACK = "BRICK_Z_GALAXY_PACK";
	public const string BRICK_Z_GALAXY_PACK_PREVIEW = "BRICK_Z_GALAXY_PACK_PREVIEW";
	public const string BRICK_Z_HALLOWEEN_PACK = "BRICK_Z_HALLOWEEN_PACK";
	public const string BRICK_Z_HALLOWEEN_PACK_PREVIEW = "BRICK_Z_HALLOWEEN_PACK_PREVIEW";
	public const string BRICK_Z_HOLOGRAM_PACK = "BRICK_Z_HOLOGRAM_PACK";
	public const string BRICK_Z_HOLOGRAM_PACK_PREVIEW = "BRICK_Z_HOLOGRAM_PACK_PREVIEW";
	public const string BRICK_Z_IVY = "BRICK_Z_IVY";
	public const string BRICK_Z_NO_ROTATE = "BRICK_Z_NO_ROTATE";
	public const string BRICK_Z_PETRIFIED_DESERT_PACK = "BRICK_Z_PETRIFIED_DESERT_PACK";
	public const string BRICK_Z_PETRIFIED_ICE_PACK = "BRICK_Z_PETRIFIED_ICE_PACK";
	public const string BRICK_Z_PETRIFIED_PACK = "BRICK_Z_PETRIFIED_PACK";
	public const string BRICK_Z_SPRING_PACK = "BRICK_Z_SPRING_PACK";
	public const string BRICK_Z_SPRING_PACK_PREVIEW = "BRICK_Z_SPRING_PACK_PREVIEW";
	public const string CHARACTER_SELECT_ITEM = "CHARACTER_SELECT_ITEM";
	/// <summary>
	/// Each NUDGE_ROTATE key here has the same text as the matching CONTROLS_EXPLANATION_ROTATE_
	/// entry above, so both names lead to one resource.
	/// </summary>
	public const string CONTROLS_EXPLANATION_NUDGE_ROTATE_PC = "CONTROLS_EXPLANATION_NUDGE_ROTATE_PC";
	public const string CONTROLS_EXPLANATION_NUDGE_ROTATE_PLAYSTATION = "CONTROLS_EXPLANATION_NUDGE_ROTATE_PLAYSTATION";
	public const string CONTROLS_EXPLANATION_NUDGE_ROTATE_XBOX = "CONTROLS_EXPLANATION_NUDGE_ROTATE_XBOX";
	/// <summary>
	/// The count message materials run 0 to 3 for both back and front, eight keys in all. They are
	/// what the two trailing-underscore prefixes produce with a single digit.
	/// </summary>
	public const string COUNT_MESSAGE_TEXT_BACK_MATERIAL_0 = "COUNT_MESSAGE_TEXT_BACK_MATERIAL_0";
	public const string COUNT_MESSAGE_TEXT_BACK_MATERIAL_1 = "COUNT_MESSAGE_TEXT_BACK_MATERIAL_1";
	public const string COUNT_MESSAGE_TEXT_BACK_MATERIAL_2 = "COUNT_MESSAGE_TEXT_BACK_MATERIAL_2";
	public const string COUNT_MESSAGE_TEXT_BACK_MATERIAL_3 = "COUNT_MESSAGE_TEXT_BACK_MATERIAL_3";
	public const string COUNT_MESSAGE_TEXT_FRONT_MATERIAL_0 = "COUNT_MESSAGE_TEXT_FRONT_MATERIAL_0";
	public const string COUNT_MESSAGE_TEXT_FRONT_MATERIAL_1 = "COUNT_MESSAGE_TEXT_FRONT_MATERIAL_1";
	public const string COUNT_MESSAGE_TEXT_FRONT_MATERIAL_2 = "COUNT_MESSAGE_TEXT_FRONT_MATERIAL_2";
	public const string COUNT_MESSAGE_TEXT_FRONT_MATERIAL_3 = "COUNT_MESSAGE_TEXT_FRONT_MATERIAL_3";
	/// <summary>
	/// The four CUP_DECO_ keys are the cup deco prefix joined to BIG, ONLINE, SUPER and TINY.
	/// </summary>
	public const string CUP_DECO_BIG = "CUP_DECO_BIG";
	public const string CUP_DECO_ONLINE = "CUP_DECO_ONLINE";
	public const string CUP_DECO_SUPER = "CUP_DECO_SUPER";
	public const string CUP_DECO_TINY = "CUP_DECO_TINY";
	/// <summary>
	/// EASTER_DECORATION, EASTER_GRASS, GRASS and the other underscore-free names here are whole
	/// keys. They differ from the underscore-ended prefixes above by that final character.
	/// </summary>
	public const string EASTER_DECORATION = "EASTER_DECORATION";
	public const string EASTER_GRASS = "EASTER_GRASS";
	/// <summary>
	/// ENDLESS_RACE_PACER has the same text as ENDLESS_RACE_PACE_LAYER above.
	/// </summary>
	public const string ENDLESS_RACE_PACER = "ENDLESS_RACE_PACER";
	public const string EXPLANATION_DIFFICULTY_IMAGE_BIG = "EXPLANATION_DIFFICULTY_IMAGE_BIG";
	public const string EXPLANATION_DIFFICULTY_IMAGE_EASY = "EXPLANATION_DIFFICULTY_IMAGE_EASY";
	public const string EXPLANATION_DIFFICULTY_IMAGE_NORMAL = "EXPLANATION_DIFFICULTY_IMAGE_NORMAL";
	public const string EXPLANATION_DIFFICULTY_IMAGE_ONLINE = "EXPLANATION_DIFFICULTY_IMAGE_ONLINE";
	public const string EXPLANATION_DIFFICULTY_IMAGE_PRO = "EXPLANATION_DIFFICULTY_IMAGE_PRO";
	public const string EXPLANATION_DIFFICULTY_IMAGE_SUPER = "EXPLANATION_DIFFICULTY_IMAGE_SUPER";
	public const string EXPLANATION_DIFFICULTY_IMAGE_TINY = "EXPLANATION_DIFFICULTY_IMAGE_TINY";
	public const string FLOOR_PUZZLE_ENDLESS_PIECE = "FLOOR_PUZZLE_ENDLESS_PIECE";
	/// <summary>
	/// The three bottom keys are FLOOR_PUZZLE_PIECE_01, 02 and 03 joined to _FLOOR_PUZZLE_BOTTOM.
	/// The pro pieces have no bottom form in this class.
	/// </summary>
	public const string FLOOR_PUZZLE_PIECE_01_FLOOR_PUZZLE_BOTTOM = "FLOOR_PUZZLE_PIECE_01_FLOOR_PUZZLE_BOTTOM";
	public const string FLOOR_PUZZLE_PIECE_02_FLOOR_PUZZLE_BOTTOM = "FLOOR_PUZZLE_PIECE_02_FLOOR_PUZZLE_BOTTOM";
	public const string FLOOR_PUZZLE_PIECE_03_FLOOR_PUZZLE_BOTTOM = "FLOOR_PUZZLE_PIECE_03_FLOOR_PUZZLE_BOTTOM";
	public const string GRASS = "GRASS";
	public const string GRASS_LARGE = "GRASS_LARGE";
	public const string HALLOWEEN_DECORATION = "HALLOWEEN_DECORATION";
	/// <summary>
	/// The twelve island keys are the six island bases joined to _DARK or _ENDLESS. For example,
	/// ISLAND_BACK_BOTTOM_CENTER plus _ENDLESS gives "ISLAND_BACK_BOTTOM_CENTER_ENDLESS".
	/// </summary>
	public const string ISLAND_BACK_BOTTOM_CENTER_DARK = "ISLAND_BACK_BOTTOM_CENTER_DARK";
	public const string ISLAND_BACK_BOTTOM_CENTER_ENDLESS = "ISLAND_BACK_BOTTOM_CENTER_ENDLESS";
	public const string ISLAND_FRONT_BOTTOM_CENTER_DARK = "ISLAND_FRONT_BOTTOM_CENTER_DARK";
	public const string ISLAND_FRONT_BOTTOM_CENTER_ENDLESS = "ISLAND_FRONT_BOTTOM_CENTER_ENDLESS";
	public const string ISLAND_FRONT_BOTTOM_LEFT_DARK = "ISLAND_FRONT_BOTTOM_LEFT_DARK";
	public const string ISLAND_FRONT_BOTTOM_LEFT_ENDLESS = "ISLAND_FRONT_BOTTOM_LEFT_ENDLESS";
	public const string ISLAND_FRONT_BOTTOM_RIGHT_DARK = "ISLAND_FRONT_BOTTOM_RIGHT_DARK";
	public const string ISLAND_FRONT_BOTTOM_RIGHT_ENDLESS = "ISLAND_FRONT_BOTTOM_RIGHT_ENDLESS";
	public const string ISLAND_MIDDLE_BOTTOM_LEFT_DARK = "ISLAND_MIDDLE_BOTTOM_LEFT_DARK";
	public const string ISLAND_MIDDLE_BOTTOM_LEFT_ENDLESS = "ISLAND_MIDDLE_BOTTOM_LEFT_ENDLESS";
	public const string ISLAND_MIDDLE_BOTTOM_RIGHT_DARK = "ISLAND_MIDDLE_BOTTOM_RIGHT_DARK";
	public const string ISLAND_MIDDLE_BOTTOM_RIGHT_ENDLESS = "ISLAND_MIDDLE_BOTTOM_RIGHT_ENDLESS";
	/// <summary>
	/// The three leaderboard mode button keys are the LEADERBOARD_MODE_BUTTON_ prefix joined to
	/// LB_P, LB_R and LB_S.
	/// </summary>
	public const string LEADERBOARD_MODE_BUTTON_LB_P = "LEADERBOARD_MODE_BUTTON_LB_P";
	public const string LEADERBOARD_MODE_BUTTON_LB_R = "LEADERBOARD_MODE_BUTTON_LB_R";
	public const string LEADERBOARD_MODE_BUTTON_LB_S = "LEADERBOARD_MODE_BUTTON_LB_S";
	/// <summary>
	/// This key's text equals LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE_POSITIVE, so either name reaches
	/// the same resource.
	/// </summary>
	public const string LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE = "LEVEL_UPDATE_POPUP_BOTTOM_MESSAGE";
	public const string LOSER_HIGHLIGHT = "LOSER_HIGHLIGHT";
	/// <summary>
	/// The mode select keys are the three MODE_SELECT_ prefixes joined to their suffix sets. Each
	/// of the mode and difficulty sets includes ANY, and the cup set does not.
	/// </summary>
	public const string MODE_SELECT_CUP_ITEM_BIG = "MODE_SELECT_CUP_ITEM_BIG";
	public const string MODE_SELECT_CUP_ITEM_QUICK_MATCH = "MODE_SELECT_CUP_ITEM_QUICK_MATCH";
	public const string MODE_SELECT_CUP_ITEM_SUPER = "MODE_SELECT_CUP_ITEM_SUPER";
	public const string MODE_SELECT_CUP_ITEM_TINY = "MODE_SELECT_CUP_ITEM_TINY";
	public const string MODE_SELECT_DIFFICULTY_ITEM_ANY = "MODE_SELECT_DIFFICULTY_ITEM_ANY";
	public const string MODE_SELECT_DIFFICULTY_ITEM_EASY = "MODE_SELECT_DIFFICULTY_ITEM_EASY";
	public const string MODE_SELECT_DIFFICULTY_ITEM_NORMAL = "MODE_SELECT_DIFFICULTY_ITEM_NORMAL";
	public const string MODE_SELECT_DIFFICULTY_ITEM_PRO = "MODE_SELECT_DIFFICULTY_ITEM_PRO";
	public const string MODE_SELECT_MODE_ITEM_ANY = "MODE_SELECT_MODE_ITEM_ANY";
	public const string MODE_SELECT_MODE_ITEM_PUZZLE = "MODE_SELECT_MODE_ITEM_PUZZLE";
	public const string MODE_SELECT_MODE_ITEM_RACE = "MODE_SELECT_MODE_ITEM_RACE";
	public const string MODE_SELECT_MODE_ITEM_SURVIVAL = "MODE_SELECT_MODE_ITEM_SURVIVAL";
	public const string MOSS = "MOSS";
	public const string MOSS_DESERT = "MOSS_DESERT";
	/// <summary>
	/// Both pace line keys start with "PACE_LINE", so a starts-with test on PACE_LINE matches them
	/// as well as itself.
	/// </summary>
	public const string PACE_LINE_ENDLESS_RACE = "PACE_LINE_ENDLESS_RACE";
	public const string PACE_LINE_PERSONAL_BEST = "PACE_LINE_PERSONAL_BEST";
	public const string PLAYER_OVERVIEW_AVATAR = "PLAYER_OVERVIEW_AVATAR";
	/// <summary>
	/// The rank number and rank text materials run 1 to 4. They are what the two
	/// trailing-underscore RANK_ constants give with one digit appended.
	/// </summary>
	public const string RANK_NUMBER_MATERIAL_1 = "RANK_NUMBER_MATERIAL_1";
	public const string RANK_NUMBER_MATERIAL_2 = "RANK_NUMBER_MATERIAL_2";
	public const string RANK_NUMBER_MATERIAL_3 = "RANK_NUMBER_MATERIAL_3";
	public const string RANK_NUMBER_MATERIAL_4 = "RANK_NUMBER_MATERIAL_4";
	public const string RANK_TEXT_MATERIAL_1 = "RANK_TEXT_MATERIAL_1";
	public const string RANK_TEXT_MATERIAL_2 = "RANK_TEXT_MATERIAL_2";
	public const string RANK_TEXT_MATERIAL_3 = "RANK_TEXT_MATERIAL_3";
	public const string RANK_TEXT_MATERIAL_4 = "RANK_TEXT_MATERIAL_4";
	/// <summary>
	/// SCORE_LINE_ENDLESS_RACE is SCORE_LINE joined to _ENDLESS_RACE, and no personal-best score
	/// line key exists.
	/// </summary>
	public const string SCORE_LINE_ENDLESS_RACE = "SCORE_LINE_ENDLESS_RACE";
	/// <summary>
	/// SETTINGS_FLAG has no trailing underscore, and it differs from the SETTINGS_FLAG_ prefix only
	/// by that character.
	/// </summary>
	public const string SETTINGS_FLAG = "SETTINGS_FLAG";
	public const string SNOW = "SNOW";
	/// <summary>
	/// The eight trophy keys are the results and winner trophy prefixes each joined to BIG, ONLINE,
	/// SUPER and TINY.
	/// </summary>
	public const string TOURNAMENT_RESULTS_TROPHY_BIG = "TOURNAMENT_RESULTS_TROPHY_BIG";
	public const string TOURNAMENT_RESULTS_TROPHY_ONLINE = "TOURNAMENT_RESULTS_TROPHY_ONLINE";
	public const string TOURNAMENT_RESULTS_TROPHY_SUPER = "TOURNAMENT_RESULTS_TROPHY_SUPER";
	public const string TOURNAMENT_RESULTS_TROPHY_TINY = "TOURNAMENT_RESULTS_TROPHY_TINY";
	public const string TOURNAMENT_WINNER_TROPHY_BIG = "TOURNAMENT_WINNER_TROPHY_BIG";
	public const string TOURNAMENT_WINNER_TROPHY_ONLINE = "TOURNAMENT_WINNER_TROPHY_ONLINE";
	public const string TOURNAMENT_WINNER_TROPHY_SUPER = "TOURNAMENT_WINNER_TROPHY_SUPER";
	public const string TOURNAMENT_WINNER_TROPHY_TINY = "TOURNAMENT_WINNER_TROPHY_TINY";
	/// <summary>
	/// WHITE_SPELL_SLOT_BG holds the same text as LIGHT_SPELL_SLOT_BG, so the two names share one
	/// key.
	/// </summary>
	public const string WHITE_SPELL_SLOT_BG = "WHITE_SPELL_SLOT_BG";
	/// <summary>
	/// WINNER_HIGHLIGHT and LOSER_HIGHLIGHT lack the trailing underscore of the WINNER_HIGHLIGHT_
	/// and LOSER_HIGHLIGHT_ prefixes, so each pair is two distinct strings.
	/// </summary>
	public const string WINNER_HIGHLIGHT = "WINNER_HIGHLIGHT";
}
