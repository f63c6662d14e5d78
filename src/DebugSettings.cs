/// <summary>
/// Debug switches, all off in a release build.
/// </summary>
public class DebugSettings
{
	/// <summary>
	/// Next entry of instantSpell to cast, shared by all players.
	/// </summary>
	public static int _INSTANT_SPELL_INDEX = 0;

	public bool enabled = false;
	public bool fpsCounter = false;
	public bool audioDisabled = false;
	public bool allTrialsUnlocked = false;
	public bool allowLeftSessionsRejoin = false;
	public bool disableLobbyTimeout = false;
	public bool noMinPlayers = false;
	public bool showEloScore = false;
	public bool showHudAtEnd = false;
	public bool skipEloSearch = false;

	public bool enableAutoBuild = false;
	public int autoBuildBricksSet = 0;
	public int autoBuildInstances = 1;
	public string[] autoBuildBrickPacks = null;

	/// <summary>
	/// When set, casting takes these spells in turn instead of the picked one.
	/// </summary>
	public string[] instantSpell = null;

	/// <summary>
	/// When set, replaces the spells every picker offers.
	/// </summary>
	public string[] spellSelection = null;
}
