using System;
using System.Globalization;

/// <summary>
/// Names of the online leaderboards. The weekly and monthly boards carry the current week or month
/// in their name, so each period starts an empty board.
/// </summary>
public class LeaderboardId : Singleton<LeaderboardId>
{
	public LeaderboardId()
	{
		DateTime now = DateTime.UtcNow;
		string week = "_" + ISOWeek.GetYear(now) + "_W" + ISOWeek.GetWeekOfYear(now).ToString("00");
		string month = "_" + now.Year + "_" + now.Month.ToString("00");

		ENDLESS_SURVIVAL_WEEKLY = ENDLESS_SURVIVAL + "_WEEKLY" + week;
		ENDLESS_SURVIVAL_MONTHLY = ENDLESS_SURVIVAL + "_MONTHLY" + month;
		ENDLESS_PUZZLE_WEEKLY = ENDLESS_PUZZLE + "_WEEKLY" + week;
		ENDLESS_PUZZLE_MONTHLY = ENDLESS_PUZZLE + "_MONTHLY" + month;
		ENDLESS_RACE_WEEKLY = ENDLESS_RACE + "_WEEKLY" + week;
		ENDLESS_RACE_MONTHLY = ENDLESS_RACE + "_MONTHLY" + month;
	}

	public string ELO_SCORE { get { return "ELO_SCORE"; } }
	public string ENDLESS_SURVIVAL { get { return "ENDLESS_SURVIVAL"; } }
	public string ENDLESS_PUZZLE { get { return "ENDLESS_PUZZLE"; } }
	public string ENDLESS_RACE { get { return "ENDLESS_RACE"; } }
	public string ENDLESS_SURVIVAL_WEEKLY { get; private set; }
	public string ENDLESS_SURVIVAL_MONTHLY { get; private set; }
	public string ENDLESS_PUZZLE_WEEKLY { get; private set; }
	public string ENDLESS_PUZZLE_MONTHLY { get; private set; }
	public string ENDLESS_RACE_WEEKLY { get; private set; }
	public string ENDLESS_RACE_MONTHLY { get; private set; }
}
