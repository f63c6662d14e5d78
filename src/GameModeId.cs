/// <summary>
/// NOTE: this class has been generated based on a DataTable in a
/// spreadsheet, do not change its content manually!
/// 
/// <p>A set of GameMode ids.</p>
/// 
/// <p>Modes for single player where only the timer matters to complete the objective</p>
/// 
/// </summary>
public class GameModeId
{
	/// <summary>
	/// These difficulty ids hold their own names as values, as do the rest of the constants above
	/// SP_RACE_MODE_03.
	/// </summary>
	public const string RACE_EASY = "RACE_EASY";
	public const string RACE_NORMAL = "RACE_NORMAL";
	public const string RACE_PRO = "RACE_PRO";
	
	/// <summary>
	/// <p>Modes for single player where you need to survive for as long as you can</p>
	/// 
	/// </summary>
	public const string SURVIVAL_EASY = "SURVIVAL_EASY";
	public const string SURVIVAL_NORMAL = "SURVIVAL_NORMAL";
	public const string SURVIVAL_PRO = "SURVIVAL_PRO";
	
	/// <summary>
	/// <p>Modes for single player where you need to complete a task with the given pieces</p>
	/// 
	/// </summary>
	public const string PUZZLE_EASY = "PUZZLE_EASY";
	public const string PUZZLE_NORMAL = "PUZZLE_NORMAL";
	public const string PUZZLE_PRO = "PUZZLE_PRO";
	
	/// <summary>
	/// From here on the values no longer equal the constant names: SP_RACE_MODE_03 holds "SR_03".
	/// Code and data compare the value, so spell it exactly, not the constant name.
	/// </summary>
	public const string SP_RACE_MODE_03 = "SR_03";
	public const string SP_RACE_MODE_10 = "SR_10";
	public const string SP_RACE_MODE_11 = "SR_11";
	public const string SP_RACE_MODE_14 = "SR_14";
	public const string SP_RACE_MODE_16 = "SR_16";
	public const string SP_RACE_MODE_17 = "SR_17";
	public const string SP_RACE_MODE_18 = "SR_18";
	public const string SP_RACE_MODE_19 = "SR_19";
	public const string SP_RACE_MODE_20 = "SR_20";
	public const string SP_RACE_MODE_21 = "SR_21";
	public const string SP_RACE_MODE_22 = "SR_22";
	public const string SP_RACE_MODE_23 = "SR_23";
	public const string SP_RACE_MODE_24 = "SR_24";
	
	/// <summary>
	/// <p>Single Player Puzzle mode</p>
	/// 
	/// </summary>
	public const string SP_PUZZLE_MODE_10 = "SP_10";
	public const string SP_PUZZLE_MODE_11 = "SP_11";
	public const string SP_PUZZLE_MODE_12 = "SP_12";
	public const string SP_PUZZLE_MODE_13 = "SP_13";
	public const string SP_PUZZLE_MODE_14 = "SP_14";
	public const string SP_PUZZLE_MODE_15 = "SP_15";
	public const string SP_PUZZLE_MODE_16 = "SP_16";
	public const string SP_PUZZLE_MODE_17 = "SP_17";
	public const string SP_PUZZLE_MODE_18 = "SP_18";
	public const string SP_PUZZLE_MODE_19 = "SP_19";
	public const string SP_PUZZLE_MODE_20 = "SP_20";
	public const string SP_PUZZLE_MODE_21 = "SP_21";
	public const string SP_PUZZLE_MODE_22 = "SP_22";
	public const string SP_PUZZLE_MODE_23 = "SP_23";
	public const string SP_PUZZLE_MODE_24 = "SP_24";
	public const string SP_PUZZLE_MODE_25 = "SP_25";
	public const string SP_PUZZLE_MODE_26 = "SP_26";
	public const string SP_PUZZLE_MODE_27 = "SP_27";
	public const string SP_PUZZLE_MODE_28 = "SP_28";
	public const string SP_PUZZLE_MODE_29 = "SP_29";
	public const string SP_PUZZLE_MODE_30 = "SP_30";
	public const string SP_PUZZLE_MODE_31 = "SP_31";
	
	/// <summary>
	/// <p>Single Player Survival mode</p>
	/// 
	/// </summary>
	public const string SP_SURVIVAL_MODE_06 = "SS_06";
	public const string SP_SURVIVAL_MODE_07 = "SS_07";
	public const string SP_SURVIVAL_MODE_10 = "SS_10";
	public const string SP_SURVIVAL_MODE_11 = "SS_11";
	public const string SP_SURVIVAL_MODE_12 = "SS_12";
	public const string SP_SURVIVAL_MODE_13 = "SS_13";
	public const string SP_SURVIVAL_MODE_14 = "SS_14";
	public const string SP_SURVIVAL_MODE_15 = "SS_15";
	public const string SP_SURVIVAL_MODE_16 = "SS_16";
	public const string SP_SURVIVAL_MODE_17 = "SS_17";
	public const string SP_SURVIVAL_MODE_18 = "SS_18";
	public const string SP_SURVIVAL_MODE_19 = "SS_19";
	public const string SP_SURVIVAL_MODE_20 = "SS_20";
	public const string SP_SURVIVAL_MODE_21 = "SS_21";
	/// <summary>
	/// This puzzle id sits among the survival entries but keeps the "SP_" prefix of the puzzle
	/// levels.
	/// </summary>
	public const string SP_PUZZLE_MODE_33 = "SP_33";
	/// <summary>
	/// Leaderboard ids are short codes ("LB_S", "LB_P", "LB_R"), unlike the level ids around them.
	/// </summary>
	public const string LEADERBOARD_SURVIVAL = "LB_S";
	public const string LEADERBOARD_PUZZLE = "LB_P";
	public const string LEADERBOARD_RACE = "LB_R";
	/// <summary>
	/// Same string as GameType.AUTO_BUILD, so a plain string comparison cannot tell the two apart.
	/// </summary>
	public const string AUTO_BUILD = "AUTO_BUILD";
}
