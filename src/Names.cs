/// <summary>
/// Names of resources, modes, worlds, pages, flows, triggers and quality profiles; each value is
/// its own name.
/// </summary>
public class Names
{
	/// <summary>
	/// Every value equals its constant's name, so a lookup by string depends on the value. Renaming
	/// a constant while keeping its value leaves lookups working, but changing a value breaks every
	/// lookup by the old string.
	/// </summary>
	public class Prefab
	{
		public const string BALLOON = "BALLOON";
		public const string BALLOON_ORB = "BALLOON_ORB";
		public const string BALLOON_STRING = "BALLOON_STRING";
		/// <summary>
		/// The brick prefabs include three numbered mystery variants.
		/// </summary>
		public const string BRICK_I = "BRICK_I";
		public const string BRICK_O = "BRICK_O";
		public const string BRICK_MYSTERY_01 = "BRICK_MYSTERY_01";
		public const string BRICK_MYSTERY_02 = "BRICK_MYSTERY_02";
		public const string BRICK_MYSTERY_03 = "BRICK_MYSTERY_03";
		/// <summary>
		/// Floor prefabs, one for each kind of floor listed.
		/// </summary>
		public const string FLOOR_LWS = "FLOOR_LWS";
		public const string FLOOR_PUZZLE = "FLOOR_PUZZLE";
		public const string FLOOR_PUZZLE_PRO = "FLOOR_PUZZLE_PRO";
		public const string FLOOR_RACE = "FLOOR_RACE";
		public const string LINE_SPELL_CONTAINER = "LINE_SPELL_CONTAINER";
		public const string MIST = "MIST";
		public const string NET_PLAYER_OBJECT = "NET_PLAYER_OBJECT";
		public const string ORB = "ORB";
		/// <summary>
		/// The tower pieces come as left and right halves, each with two numbered variants.
		/// </summary>
		public const string TOWER_PIECE_LEFT_01 = "TOWER_PIECE_LEFT_01";
		public const string TOWER_PIECE_LEFT_02 = "TOWER_PIECE_LEFT_02";
		public const string TOWER_PIECE_RIGHT_01 = "TOWER_PIECE_RIGHT_01";
		public const string TOWER_PIECE_RIGHT_02 = "TOWER_PIECE_RIGHT_02";
	}

	/// <summary>
	/// Holds a single floor name, kept apart from the floor prefabs above.
	/// </summary>
	public class PrebuiltFloor
	{
		public const string FLOOR_AUTO_BUILD = "FLOOR_AUTO_BUILD";
	}

	/// <summary>
	/// The game mode and world groups each hold one name.
	/// </summary>
	public class GameMode
	{
		public const string AUTO_BUILD = "AUTO_BUILD";
	}

	public class World
	{
		public const string RACE = "RACE";
	}

	/// <summary>
	/// State a game type navigates to.
	/// </summary>
	public class NavigateToPage
	{
		public const string GAME = "GAME";
		public const string ONLINE_LOBBY = "ONLINE_LOBBY";
	}

	/// <summary>
	/// Flows a game type can follow.
	/// </summary>
	public class GameTypeFlow
	{
		public const string QUICK_MATCH = "QUICK_MATCH";
		public const string TINY = "TINY";
		public const string BIG = "BIG";
		public const string SUPER = "SUPER";
		public const string ONLINE = "ONLINE";
	}

	/// <summary>
	/// Effect triggers the leaderboards listen to: survival, puzzle and race scores.
	/// </summary>
	public class EventTrigger
	{
		public const string LB_S = "LB_S";
		public const string LB_P = "LB_P";
		public const string LB_R = "LB_R";
	}

	/// <summary>
	/// Quality profile names, from lowest to highest.
	/// </summary>
	public class Quality
	{
		public const string LOW = "LOW";
		public const string MEDIUM = "MEDIUM";
		public const string HIGH = "HIGH";
	}
}
